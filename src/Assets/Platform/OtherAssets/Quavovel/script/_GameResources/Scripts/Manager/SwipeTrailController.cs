using System.Collections.Generic;
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	/*
	 Draws the finger's path of a swipe shot as a line in front of the camera.
	 */
	public class SwipeTrailController : BMonoBehaviour
	{
		// The trail keeps the last points of the finger's path.
		private const int MAX_TRAIL_POINTS = 20;
		// Distance of the trail in front of the camera.
		private const float TRAIL_DEPTH = 2f;

		private LineRenderer lineRenderer;
		private List<Vector3> trailPoints = new List<Vector3>();

		private LineRenderer getLineRenderer()
		{
			if (lineRenderer == null)
			{
				lineRenderer = GetComponent<LineRenderer>();
				if (lineRenderer == null)
				{
					lineRenderer = gameObject.AddComponent<LineRenderer>();
					lineRenderer.SetWidth(0.02f, 0.005f);
					lineRenderer.SetColors(Color.white, new Color(1f, 1f, 1f, 0f));
				}
			}
			return lineRenderer;
		}

		// Adds the finger's current position to the trail.
		public void drawSwipeTrail()
		{
			Camera camera = Camera.main;
			if (camera == null)
			{
				return;
			}
			Vector3 screenPoint = Input.mousePosition;
			screenPoint.z = TRAIL_DEPTH;
			trailPoints.Add(camera.ScreenToWorldPoint(screenPoint));
			if (trailPoints.Count > MAX_TRAIL_POINTS)
			{
				trailPoints.RemoveAt(0);
			}

			LineRenderer line = getLineRenderer();
			line.SetVertexCount(trailPoints.Count);
			for (int i = 0; i < trailPoints.Count; i++)
			{
				line.SetPosition(i, trailPoints[i]);
			}
		}

		public void clearSwipeTrail()
		{
			trailPoints.Clear();
			getLineRenderer().SetVertexCount(0);
		}
	}
}
