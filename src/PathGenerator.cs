/*
 * Static helpers that build waypoint lists for enemy paths, draw them with debug lines, and test a
 * spot for nearby colliders.
 */
using System.Collections.Generic;
using UnityEngine;


public static class PathGenerator
{
	public static List<Vector2> StraightLine(Vector2 startingPoint, float distance = 5f, bool orientation = false)
	{
		List<Vector2> line = new List<Vector2>();

		// Returns two points distance away on either side of startingPoint, on the y axis when
		// orientation is true and on the x axis otherwise.
		if (orientation)
		{
			line.Add(new Vector2(startingPoint.x, startingPoint.y + distance));
			line.Add(new Vector2(startingPoint.x, startingPoint.y - distance));
		}
		else
		{
			line.Add(new Vector2(startingPoint.x + distance, startingPoint.y));
			line.Add(new Vector2(startingPoint.x - distance, startingPoint.y));
		}

		return line;
	}

	public static List<Vector2> FigurePath(Vector2 startingPoint, float distance = 5f, int figureSides = 3, bool randomize = false, float angleRotation = 0)
	{

		List<Vector2> path = new List<Vector2>();

		// The first corner sits distance to the right of the centre; each loop turn rotates it a
		// further 360/figureSides degrees about z, plus angleRotation. With distance 5 and 4 sides
		// the offsets are (5,0), (0,5), (-5,0), (0,-5). A figureSides of zero leaves the list
		// empty.
		Vector2 tempPoint = new Vector2(startingPoint.x + distance, startingPoint.y);

		Vector2 rotatedPoint;

		//360 grados entre el número de lados obtenemos cada cuántos grados tiene que rotar
		float deg = 360f / figureSides;

		float tempDeg = 0;

		for (int i = 0; i < figureSides; i++)
		{
			rotatedPoint = RotatePointAroundPivot(new Vector3(tempPoint.x, tempPoint.y, 0), new Vector3(startingPoint.x, startingPoint.y, 0), Quaternion.AngleAxis(tempDeg + angleRotation, new Vector3(0, 0, 1)));

			path.Add(rotatedPoint);

			tempDeg += deg;
		}

		//Randomize
		if (randomize)
		{
			int n = path.Count;
			while (n > 1)
			{
				n--;
				// Each slot from the end is swapped with a random slot anywhere in the list, so
				// the corners stay the same but their order changes.
				int k = Random.Range(0, path.Count);
				Vector2 value = path[k];
				path[k] = path[n];
				path[n] = value;
			}
		}

		return path;
	}

	public static void DrawPathOnDebugMode(List<Vector2> path, bool closedLoop = true)
	{
		for (int i = 0; i < path.Count - 1; i++)
		{
			Debug.DrawLine(path[i], path[i + 1], Color.green);
		}
		if (closedLoop)
		{
			// Needs at least one point when closedLoop is true, since path[0] is read.
			Debug.DrawLine(path[0], path[path.Count - 1], Color.green);
		}
	}

	public static Vector3 RotatePointAroundPivot(Vector3 _finalPosition, Vector3 _pivotPosition, Quaternion _finalRotation)
	{
		return _pivotPosition + (_finalRotation * (_finalPosition - _pivotPosition));
	}

	public static bool CheckForCollisions(Vector2 point, float radius, List<string> tagExeptions = null)
	{
		List<Collider2D> hitted = new List<Collider2D>(Physics2D.OverlapCircleAll(point, radius));

		if (hitted != null && tagExeptions != null)
		{
			for (int i = 0; i < tagExeptions.Count; i++)
			{
				hitted.RemoveAll(x => x.CompareTag(tagExeptions[i]));
			}
		}

		// Any collider left after removing the excepted tags counts as a collision.
		if (hitted.Count > 0)
		{
			return true;
		}
		return false;
	}

}
