// Tests of Program's jobs, run through its scripts on the stand-in for the Unity engine.
using UnityEngine;
using Xunit;

public class JobTests {
	static void At (float x, float y, GameObject target) {
		Assert.Equal(x, target.transform.position.x, 3);
		Assert.Equal(y, target.transform.position.y, 3);
	}

	[Fact]
	public void ScreenPlacementPutsObjectsAtScreenPositions () {
		Engine.objects.Clear();
		Screen.SetResolution(1280, 720, false);
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = 3.6f;
		var other = new GameObject("Other Camera").AddComponent<Camera>();
		other.orthographicSize = 3.6f;
		other.transform.position = new Vector3(10f, 20f, -10f);
		var target = new GameObject("Target");
		target.ScreenPlacement(ScreenPosition.UpperRight);
		At(6.4f, 3.6f, target);
		target.ScreenPlacement(ScreenPosition.LowerLeft, new Vector2(100f, 50f), other);
		At(4.6f, 16.9f, target);
		target.transform.ScreenPlacement(ScreenPosition.Left, other);
		At(3.6f, 20f, target);
		target.transform.ScreenPlacement(ScreenPosition.UpperMiddle, new Vector2(10f, 20f));
		At(0.1f, 3.4f, target);
	}
}
