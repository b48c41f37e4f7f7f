/*
 * Scene tests for world-decoration components. Each test builds a small level, steps the host
 * frame loop and checks the outcome: vegetation and sprites that turn toward the camera and hide
 * by distance, a sprite sheet played frame by frame, texture scrolling, a power line stretched
 * between towers, trigger and collision zones, and mesh combining.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>
	/// Adds the MeshRenderer before T, so the component already has a renderer on its object when
	/// it is added.
	/// </summary>
	static T Seen<T>(string name, float x, float z) where T : Component
	{
		GameObject go = Build.Go(name).At(x, 0, z);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void VegetationFacesTheCameraAndHidesBeyondTheTreesDistance()
	{
		// Sets the "trees" preference read by the vegetation, before the level is built.
		ObscuredPrefs.SetInt("trees", 300);
		Camera cam = null;
		MidatorVegetable near = null, far = null;
		Level(() =>
		{
			cam = Build.MainCamera();
			near = Seen<MidatorVegetable>("near", 100, 0);
			far = Seen<MidatorVegetable>("far", 200, 120);
		});
		// The near plant is 100 units from the camera. The far one, at (200, 0, 120), is about 233
		// units away and starts hidden.
		Assert.True(near.renderer.enabled);
		Assert.False(far.renderer.enabled);
		Host.Step(8);
		// A forward of (-1, 0, 0) at (100, 0, 0) points back toward the camera at the origin.
		Assert.Equal(-1, near.transform.forward.x, 3);
		// Moves the camera to (0, 0, -250), which puts the near plant about 269 units away.
		cam.gameObject.At(0, 0, -250);
		Host.Step(8);
		Assert.False(near.renderer.enabled);
		// The scene has no ground, so aligning leaves the position unchanged.
		near.AlignToGround();
		Assert.Equal(new Vector3(100, 0, 0), near.transform.position);
	}

	[Fact]
	public void SpritesFaceTheCameraAndFadeByDistance()
	{
		Material tint = new Material(Shader.Find("Particles"));
		MidatorSpriteOpt opt = null;
		MidatorSpriteVA va = null;
		MidatorTransparentRadius glass = null;
		Level(() =>
		{
			Build.MainCamera("Cam").gameObject.At(0, 10, 0);
			opt = Seen<MidatorSpriteOpt>("opt", 150, 120);
			va = Seen<MidatorSpriteVA>("va", 0, 10);
			glass = Seen<MidatorTransparentRadius>("glass", 10, 5);
			glass.TransparentMaterial = tint;
		});
		// The opt sprite is about 192 units from the camera at (0, 10, 0), so it starts hidden.
		// Raising far to 300 brings it into range, as the last assertion shows.
		Assert.False(opt.renderer.enabled);
		// The direction from va at (0, 0, 10) to the camera is (0, 10, -10), which normalizes to
		// (0, 0.707, -0.707).
		Assert.Equal(new Vector3(0, 0.707f, -0.707f).y, va.transform.forward.y, 2);
		// The glass, 10 units or so from the camera, has left the shared tint material at half
		// alpha.
		Assert.Equal(0.5f, tint.GetColor("_TintColor").a, 3);
		glass.gameObject.At(150, 0, 0);
		opt.far = 300;
		Host.Step();
		Assert.False(glass.renderer.enabled);
		Assert.True(opt.renderer.enabled);
	}

	[Fact]
	public void AnimatedSpritePlaysItsSheetThenDestroysItself()
	{
		Material sheet = new Material(Shader.Find("Sprite"));
		MidatorAnimatedSprite sprite = null;
		Level(() =>
		{
			Build.MainCamera();
			sprite = Build.Add<MeshRenderer>("boom").gameObject.AddComponent<MidatorAnimatedSprite>();
			sprite.renderer.material = sheet;
			sprite.Xframes = 2;
			sprite.Yframes = 2;
			sprite.destroy_ = true;
		});
		// Reading renderer.material gives the sprite's own copy, so the sheet's UV changes do not
		// touch the shared material.
		Material own = sprite.renderer.material;
		Assert.NotSame(sheet, own);
		// A 2 by 2 sheet shows a quarter of the texture, so the scale is 0.5 on each axis.
		Assert.Equal(new Vector2(0.5f, 0.5f), own.GetTextureScale("_MainTex"));
		sprite.StartAnimation();
		Host.Step(3);
		// Frames run from top-left, (0, 0.5) then (0.5, 0.5), and then along the lower row, (0, 0)
		// then (0.5, 0).
		Assert.Equal(new Vector2(0, 0.5f), own.GetTextureOffset("_MainTex"));
		Host.Step(5);
		Assert.Equal(new Vector2(0.5f, 0.5f), own.GetTextureOffset("_MainTex"));
		Host.Step(6);
		Assert.Equal(new Vector2(0, 0), own.GetTextureOffset("_MainTex"));
		Host.Step(12);
		Assert.Equal(new Vector2(0.5f, 0), own.GetTextureOffset("_MainTex"));
		// With destroy_ set, the object is destroyed after the last frame, and the destroyed
		// object compares as false.
		Assert.False(sprite.gameObject);
	}

	[Fact]
	public void MaterialsScrollByTheirDirections()
	{
		Material road = new Material(Shader.Find("Road")), water = new Material(Shader.Find("Water"));
		Level(() =>
		{
			MidatorAnimateMaterial a = Build.Add<MidatorAnimateMaterial>("animate");
			a.materialsGroup1 = new[] { road };
			// Groups 2 and 3 get empty arrays rather than null.
			a.materialsGroup2 = a.materialsGroup3 = new Material[0];
			a.Group1_AnimationDirection = new Vector2(0.5f, 0);
			Build.Add<MidatorMoveTexture>("move").moveTextureMaterials = new[] { water };
		});
		Host.Step(49);
		Assert.Equal(0.5f, road.GetTextureOffset("_MainTex").x, 3);
		// The move-texture material scrolls along negative x. After more steps its offset is back
		// at 0.
		Assert.Equal(-0.2f, water.GetTextureOffset("_MainTex").x, 3);
		Host.Step(49, 0.5f);
		Assert.Equal(0, water.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void PowerLineSpansFromTowerToTower()
	{
		Provod line = null;
		Level(() =>
		{
			GameObject t1 = Build.Go("tower1"), t2 = Build.Go("tower2").At(30, 0, 40);
			Build.Go("top_out", t1).At(0, 10, 0);
			Build.Go("top_in", t2).At(0, 10, 0);
			line = Build.Add<Provod>("wire");
			line.tower1 = t1.transform;
			line.tower2 = t2.transform;
			line.place = "top";
			line.set = true;
		});
		// set is cleared once the line has been placed.
		Assert.False(line.set);
		// The tops are 10 above the towers at (0, 0, 0) and (30, 0, 40). Their midpoint is (15,
		// 10, 20), and the span (30, 0, 40) has length 50 and normalizes to (0.6, 0, 0.8). The top
		// children are named from place with _out and _in suffixes.
		Assert.Equal(new Vector3(15, 10, 20), line.transform.position);
		Assert.Equal(0.5f, line.transform.localScale.x, 4);
		Assert.Equal(0.6f, line.transform.forward.x, 4);
		Assert.Equal(0.8f, line.transform.forward.z, 4);
	}

	[Fact]
	public void TriggerZonesReactToWhatEntersThem()
	{
		Fence fence = null;
		Renderer sign = null, house = null;
		GameObject truck = null, zone = null;
		Level(() =>
		{
			Build.MainCamera();
			fence = Build.Add<Fence>("fence");
			truck = Build.Add<Rigidbody>("truck").gameObject;
			sign = Build.Add<MeshRenderer>("sign");
			sign.gameObject.AddComponent<ToggleObjectTrigger>();
			zone = Build.Go("zone");
			zone.AddComponent<DisableObjects>().theObject = Build.Go("house");
			house = Build.Add<MeshRenderer>("walls", GameObject.Find("house"));
			zone.AddComponent<CameraFarPlane>().FarPlane = 300;
		});
		// A relative velocity of 0.5 leaves the fence in place.
		fence.gameObject.SendMessage("OnCollisionEnter", new Collision(truck, new Vector3(0.5f, 0, 0)));
		Assert.Null(fence.GetComponent<Rigidbody>());
		truck.rigidbody.mass = 1000;
		GameObject post = fence.gameObject;
		post.SendMessage("OnCollisionEnter", new Collision(truck, new Vector3(5, 0, 0)));
		// A hit at 5 with the heavy truck turns the post into a 200-mass rigidbody and removes the
		// Fence component. A later hit therefore adds no second body.
		Assert.Equal(200, post.rigidbody.mass);
		Assert.False(fence);
		post.SendMessage("OnCollisionEnter", new Collision(truck, new Vector3(5, 0, 0)));
		Assert.Single(post.transform.GetComponentsInChildren<Rigidbody>());

		// The toggled renderer starts off, turns on while something is inside the trigger and
		// turns off again on exit.
		Assert.False(sign.enabled);
		sign.gameObject.SendMessage("OnTriggerEnter");
		Assert.True(sign.enabled);
		sign.gameObject.SendMessage("OnTriggerExit");
		Assert.False(sign.enabled);
		zone.SendMessage("OnTriggerEnter");
		// Entering the zone disables the renderers under the house and sets the main camera's far
		// plane. Leaving it enables them again.
		Assert.False(house.enabled);
		Assert.Equal(300, Camera.main.farClipPlane);
		zone.SendMessage("OnTriggerExit");
		Assert.True(house.enabled);
	}

	static GameObject Quad(string name, GameObject parent, float x, params Material[] materials)
	{
		Mesh quad = new Mesh();
		// Each quad has submesh 0, triangle (0, 2, 1), and submesh 1, triangle (1, 2, 3). Only the
		// submeshes that have a matching material end up combined.
		quad.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
		quad.SetTriangles(new[] { 0, 2, 1 }, 0);
		quad.SetTriangles(new[] { 1, 2, 3 }, 1);
		GameObject go = Build.Go(name, parent).At(x, 0, 0);
		go.AddComponent<MeshFilter>().sharedMesh = quad;
		go.AddComponent<MeshRenderer>().materials = materials;
		return go;
	}

	[Fact]
	public void ChildMeshesAreCombinedPerMaterial()
	{
		Material brick = new Material(Shader.Find("Diffuse")), glass = new Material(Shader.Find("Glass"));
		GameObject wall = null;
		Level(() =>
		{
			wall = Build.Go("wall").At(10, 0, 0);
			Quad("a", wall, 0, brick);
			Quad("b", wall, 2, brick);
			Quad("off", wall, 4, brick).renderer.enabled = false;
			wall.AddComponent<CombineChildren>();
		});
		Mesh combined = wall.GetComponent<MeshFilter>().sharedMesh;
		// The disabled "off" quad is skipped, leaving 2 quads of 4 vertices each.
		Assert.Equal(8, combined.vertices.Length);
		// Vertex 5 is quad b's (1, 0, 0) moved by b's local x of 2, which gives 3. Vertices are in
		// the wall's local space, so the wall's x of 10 is not added.
		Assert.Equal(new Vector3(3, 0, 0), combined.vertices[5]);
		// Quad b's indices are offset by a's 4 vertices.
		Assert.Equal(new[] { 0, 2, 1, 4, 6, 5 }, combined.GetTriangles(0));
		Assert.Same(brick, wall.renderer.sharedMaterials[0]);
		// Source renderers are disabled once combined.
		Assert.False(wall.transform.FindChild("a").gameObject.renderer.enabled);

		Level(() =>
		{
			wall = Build.Go("wall");
			Quad("a", wall, 0, brick, glass);
			wall.AddComponent<CombineChildren>();
		});
		int combinedMeshes = 0;
		foreach (Transform child in wall.transform)
			if (child.name == "Combined mesh")
			{
				combinedMeshes++;
				Assert.Equal(3, child.GetComponent<MeshFilter>().sharedMesh.GetTriangles(0).Length);
			}
		// Two materials give two "Combined mesh" children, each holding one triangle.
		Assert.Equal(2, combinedMeshes);
	}
}
