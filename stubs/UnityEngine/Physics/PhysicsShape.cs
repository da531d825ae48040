// Geometry behind the stand-in for Unity's physics: world shapes of colliders, overlap and sweep tests (written from the scripts' calls).
using System;

namespace UnityEngine
{
	internal struct D3
	{
		public double x, y, z;
		public D3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
		public D3(Vector3 v) { x = v.x; y = v.y; z = v.z; }
		public static D3 operator +(D3 a, D3 b) { return new D3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static D3 operator -(D3 a, D3 b) { return new D3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static D3 operator -(D3 a) { return new D3(-a.x, -a.y, -a.z); }
		public static D3 operator *(D3 a, double k) { return new D3(a.x * k, a.y * k, a.z * k); }
		public static double Dot(D3 a, D3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static D3 Cross(D3 a, D3 b) { return new D3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 ToVector3() { return new Vector3((float)x, (float)y, (float)z); }
	}

	// A convex core (a point, a segment or a box) grown by a radius: spheres, capsules and boxes.
	internal sealed class PhysicsShape
	{
		internal bool isBox;
		internal D3 a, b;            // segment ends (equal for a sphere)
		internal D3 center;          // box centre
		internal D3[] axes;          // box axes (unit)
		internal double[] half;      // box half extents
		internal double radius;
		internal D3 boundCenter;
		internal double boundRadius; // of the core, radius excluded

		internal static PhysicsShape Sphere(Vector3 c, float r)
		{
			return Capsule(c, c, r);
		}

		internal static PhysicsShape Capsule(Vector3 p1, Vector3 p2, float r)
		{
			PhysicsShape s = new PhysicsShape();
			s.a = new D3(p1);
			s.b = new D3(p2);
			s.radius = r;
			s.boundCenter = (s.a + s.b) * 0.5;
			s.boundRadius = (s.b - s.a).Length * 0.5;
			return s;
		}

		internal static PhysicsShape Box(Vector3 c, Vector3 ax, Vector3 ay, Vector3 az, float hx, float hy, float hz)
		{
			PhysicsShape s = new PhysicsShape();
			s.isBox = true;
			s.center = new D3(c);
			s.axes = new[] { Unit(new D3(ax)), Unit(new D3(ay)), Unit(new D3(az)) };
			s.half = new double[] { hx, hy, hz };
			s.boundCenter = s.center;
			s.boundRadius = Math.Sqrt(hx * (double)hx + hy * (double)hy + hz * (double)hz);
			return s;
		}

		static D3 Unit(D3 v)
		{
			double l = v.Length;
			return l > 0 ? v * (1 / l) : v;
		}

		internal PhysicsShape Moved(D3 offset)
		{
			PhysicsShape s = (PhysicsShape)MemberwiseClone();
			s.a = a + offset;
			s.b = b + offset;
			s.center = center + offset;
			s.boundCenter = boundCenter + offset;
			return s;
		}

		D3 ClosestOnBox(D3 p)
		{
			D3 d = p - center;
			D3 q = center;
			for (int i = 0; i < 3; i++)
			{
				double t = Math.Max(-half[i], Math.Min(half[i], D3.Dot(d, axes[i])));
				q = q + axes[i] * t;
			}
			return q;
		}

		// Outward face normal of the box at a point on (or near) its surface.
		internal D3 BoxNormal(D3 p)
		{
			D3 d = p - center;
			int best = 0;
			double bestRatio = -1, sign = 1;
			for (int i = 0; i < 3; i++)
			{
				double l = D3.Dot(d, axes[i]);
				double ratio = half[i] > 0 ? Math.Abs(l) / half[i] : double.MaxValue;
				if (ratio > bestRatio) { bestRatio = ratio; best = i; sign = l < 0 ? -1 : 1; }
			}
			return axes[best] * sign;
		}

		// Distance between the cores of two shapes (box against box is not needed: boxes overlap by SAT),
		// with the closest points on each.
		internal static double CoreDistance(PhysicsShape s, PhysicsShape t, out D3 ps, out D3 pt)
		{
			if (s.isBox)
			{
				double d = CoreDistance(t, s, out pt, out ps);
				return d;
			}
			if (!t.isBox)
			{
				SegmentSegment(s.a, s.b, t.a, t.b, out ps, out pt);
				return (ps - pt).Length;
			}
			D3 dir = s.b - s.a;
			double lo = 0, hi = 1;
			if (dir.Length > 0)
			{
				// The distance from a point moving along the segment to the box is convex in the parameter.
				for (int i = 0; i < 80; i++)
				{
					double m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
					D3 p1 = s.a + dir * m1, p2 = s.a + dir * m2;
					if ((p1 - t.ClosestOnBox(p1)).Length <= (p2 - t.ClosestOnBox(p2)).Length) hi = m2; else lo = m1;
				}
			}
			ps = s.a + dir * ((lo + hi) * 0.5);
			pt = t.ClosestOnBox(ps);
			return (ps - pt).Length;
		}

		static void SegmentSegment(D3 p1, D3 q1, D3 p2, D3 q2, out D3 c1, out D3 c2)
		{
			D3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			double a = D3.Dot(d1, d1), e = D3.Dot(d2, d2), f = D3.Dot(d2, r);
			double s, t;
			const double eps = 1e-12;
			if (a <= eps && e <= eps) { s = t = 0; }
			else if (a <= eps) { s = 0; t = Clamp01(f / e); }
			else
			{
				double c = D3.Dot(d1, r);
				if (e <= eps) { t = 0; s = Clamp01(-c / a); }
				else
				{
					double b = D3.Dot(d1, d2), denom = a * e - b * b;
					s = denom > eps ? Clamp01((b * f - c * e) / denom) : 0;
					t = (b * s + f) / e;
					if (t < 0) { t = 0; s = Clamp01(-c / a); }
					else if (t > 1) { t = 1; s = Clamp01((b - c) / a); }
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		static double Clamp01(double v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

		static bool BoxBox(PhysicsShape s, PhysicsShape t)
		{
			D3 d = t.center - s.center;
			D3[] tests = new D3[15];
			int n = 0;
			for (int i = 0; i < 3; i++) tests[n++] = s.axes[i];
			for (int i = 0; i < 3; i++) tests[n++] = t.axes[i];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					D3 c = D3.Cross(s.axes[i], t.axes[j]);
					if (c.Length > 1e-9) tests[n++] = c;
				}
			for (int k = 0; k < n; k++)
			{
				D3 axis = tests[k];
				double rs = 0, rt = 0;
				for (int i = 0; i < 3; i++)
				{
					rs += s.half[i] * Math.Abs(D3.Dot(s.axes[i], axis));
					rt += t.half[i] * Math.Abs(D3.Dot(t.axes[i], axis));
				}
				if (Math.Abs(D3.Dot(d, axis)) > rs + rt) return false;
			}
			return true;
		}

		internal static bool Overlap(PhysicsShape s, PhysicsShape t)
		{
			if ((s.boundCenter - t.boundCenter).Length > s.boundRadius + s.radius + t.boundRadius + t.radius) return false;
			if (s.isBox && t.isBox) return BoxBox(s, t);
			D3 ps, pt;
			return CoreDistance(s, t, out ps, out pt) <= s.radius + t.radius;
		}

		// Sweeps a sphere or capsule shape (a ray when its radius is 0) along the unit direction dir, up to maxDistance,
		// against the target. A ray that starts inside the target does not hit it; a swept shape that starts
		// overlapping hits at distance 0.
		internal static bool Sweep(PhysicsShape moving, D3 dir, double maxDistance, PhysicsShape target,
			out double distance, out D3 point, out D3 normal, out bool startOverlap)
		{
			distance = 0;
			point = normal = new D3();
			startOverlap = false;
			// A little slack so a ray reaches a box surface despite rounding.
			double reach = moving.radius + target.radius + 1e-6;
			// Past this travel the bounding spheres are apart for good.
			D3 rel = target.boundCenter - moving.boundCenter;
			double slack = reach + moving.boundRadius + target.boundRadius;
			double along = D3.Dot(rel, dir);
			if ((rel - dir * along).Length > slack || along + slack < 0 || along - slack > maxDistance) return false;
			double hi = Math.Min(maxDistance, along + slack);
			D3 ps, pt;
			if (CoreDistance(moving, target, out ps, out pt) <= reach)
			{
				if (moving.radius <= 0) return false;
				startOverlap = true;
				normal = -dir;
				return true;
			}
			double lo = 0;
			for (int i = 0; i < 100; i++)
			{
				double m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
				if (CoreDistance(moving.Moved(dir * m1), target, out ps, out pt) <= CoreDistance(moving.Moved(dir * m2), target, out ps, out pt)) hi = m2; else lo = m1;
			}
			double tMin = (lo + hi) * 0.5;
			if (CoreDistance(moving.Moved(dir * tMin), target, out ps, out pt) > reach) return false;
			// The distance falls up to tMin: find where it first reaches the sum of the radii.
			lo = 0;
			hi = tMin;
			for (int i = 0; i < 100; i++)
			{
				double m = (lo + hi) * 0.5;
				if (CoreDistance(moving.Moved(dir * m), target, out ps, out pt) <= reach) hi = m; else lo = m;
			}
			distance = hi;
			CoreDistance(moving.Moved(dir * hi), target, out ps, out pt);
			D3 n = ps - pt;
			double len = n.Length;
			if (len > 1e-5 && target.radius + moving.radius > 0) normal = n * (1 / len);
			else if (target.isBox) normal = target.BoxNormal(pt);
			else normal = len > 1e-12 ? n * (1 / len) : -dir;
			point = pt + normal * target.radius;
			return true;
		}
	}
}
