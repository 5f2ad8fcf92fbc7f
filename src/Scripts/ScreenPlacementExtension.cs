/*
 * Extension methods that pin a GameObject or Transform to one of nine screen anchors, optionally
 * inset by a pixel offset. Each anchor is converted to world space through a given camera, or
 * through Camera.main when none is passed. All eight overloads forward to DoScreenPlacement, which
 * turns the anchor pixel into a world point at the target's current depth and moves the target
 * there.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}



	/// <summary>
	/// On a Transform, target.transform returns the same Transform, so these overloads behave like
	/// the GameObject ones.
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position) {
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	
	static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		Vector3 screenPosition = Vector3.zero;
		float worldSpaceZ;

		Vector3 cameraPosition = renderingCamera.transform.position;
		// Distance along z from camera to target; ScreenToWorldPoint treats its z as that
		// distance. For example, a camera at z -10 and a target at 0 give 10, so the target keeps
		// its depth.
		worldSpaceZ = -cameraPosition.z + target.position.z;
		
   		// The x offset moves inward from the left and right edges, and rightward from the middle.
   		// The y offset moves down from the top row and from the middle row, and up from the bottom
   		// row. On a 1280x720 screen, UpperRight with offset (20,10) maps to pixel (1260,710). The
   		// halves use integer division, so a width of 1281 gives 640.
   		switch(position) {
    		case ScreenPosition.UpperLeft:     screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(					 pixelsFromEdge.x,					Screen.height - pixelsFromEdge.y,	worldSpaceZ)); break;
    		case ScreenPosition.UpperMiddle:   screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,					Screen.height - pixelsFromEdge.y, 	worldSpaceZ)); break;
    		case ScreenPosition.UpperRight:    screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,						Screen.height - pixelsFromEdge.y, 	worldSpaceZ)); break;
    		case ScreenPosition.Left:          screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(					 pixelsFromEdge.x,					Screen.height / 2 - pixelsFromEdge.y,	worldSpaceZ)); break;
    		case ScreenPosition.Middle:        screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,					Screen.height / 2 - pixelsFromEdge.y, 	worldSpaceZ)); break;
    		case ScreenPosition.Right:         screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,						Screen.height / 2 - pixelsFromEdge.y, 	worldSpaceZ)); break;
    		case ScreenPosition.LowerLeft:     screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(					 pixelsFromEdge.x,					pixelsFromEdge.y, 					worldSpaceZ)); break;
    		case ScreenPosition.LowerMiddle:   screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,					pixelsFromEdge.y, 					worldSpaceZ)); break;
    		case ScreenPosition.LowerRight:    screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,						pixelsFromEdge.y, 					worldSpaceZ)); break;
		}

		target.transform.position = screenPosition;
	}
}

/// <summary>
/// Nine anchors in a 3x3 grid, listed row by row from the top.
/// </summary>
public enum ScreenPosition {
	UpperLeft, UpperMiddle, UpperRight,
	Left, Middle, Right,
	LowerLeft, LowerMiddle, LowerRight
}
