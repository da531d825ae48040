/*
 * Attaches a Rect to a field as a PropertyAttribute: the unit square from (0,0) to (1,1), or the
 * given x, y, width and height.
 */
using UnityEngine;

public class RangeCurveAttribute : PropertyAttribute
{
	public Rect limit;
	
	public RangeCurveAttribute()
	{
		limit = new Rect(0f, 0f, 1f, 1f);
	}
	
	public RangeCurveAttribute(float x, float y, float width, float height)
	{
		limit = new Rect(x, y, width, height);
	}
}
