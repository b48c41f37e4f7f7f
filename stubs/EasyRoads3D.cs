// Stand-in for the EasyRoads3D road tool: Upgradable imports its namespace and uses nothing from it.
namespace EasyRoads3D
{
}
