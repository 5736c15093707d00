// Stand-in for DOTween's path types (DG.Tweening.Plugins.Core.PathCore.Path and
// DG.Tweening.Plugins.Options.PathOptions): a path through waypoints, straight or Catmull-Rom,
// walked at even speed by its length.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        readonly PathType type;
        readonly Vector3[] waypoints;
        readonly int resolution;
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();

        public Path(PathType type, Vector3[] waypoints, int resolution)
        {
            this.type = type; this.waypoints = waypoints; this.resolution = Math.Max(1, resolution);
        }

        /// <summary>Samples the path from the start point through every waypoint.</summary>
        internal void Build(Vector3 start)
        {
            var wps = new List<Vector3> { start };
            wps.AddRange(waypoints);
            points.Clear(); lengths.Clear();
            points.Add(start); lengths.Add(0);
            int steps = type == PathType.Linear ? 1 : resolution;
            for (int i = 0; i < wps.Count - 1; i++)
            {
                Vector3 p0 = wps[Math.Max(i - 1, 0)], p1 = wps[i], p2 = wps[i + 1], p3 = wps[Math.Min(i + 2, wps.Count - 1)];
                for (int s = 1; s <= steps; s++)
                {
                    float t = (float)s / steps;
                    var p = type == PathType.Linear ? p2 : CatmullRom(p0, p1, p2, p3, t);
                    lengths.Add(lengths[lengths.Count - 1] + (p - points[points.Count - 1]).magnitude);
                    points.Add(p);
                }
            }
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));

        /// <summary>The point at the given share (0 to 1) of the path's length.</summary>
        internal Vector3 GetPoint(float perc)
        {
            float total = lengths[lengths.Count - 1], d = Math.Clamp(perc, 0f, 1f) * total;
            if (total <= 0) return points[points.Count - 1];
            int i = lengths.BinarySearch(d);
            if (i >= 0) return points[i];
            i = ~i;
            if (i >= points.Count) return points[points.Count - 1];
            float seg = lengths[i] - lengths[i - 1];
            return Vector3.LerpUnclamped(points[i - 1], points[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1f);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>A path tween's options: its mode only orients a look-ahead, which src/ never asks for.</summary>
    public struct PathOptions
    {
        public PathMode mode;
    }
}
