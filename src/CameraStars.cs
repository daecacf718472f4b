/*
 * Each frame, projects the camera's view onto the z = 0 plane and derives two quadrilaterals for
 * other code to read: LittleTrapezium, the visible area, and BigTrapezium, a larger shape built
 * from points on a circle around the player's current star. Rays through the four screen corners
 * give the small shape and its edge Lines. Each edge then yields an offset point at a radius taken
 * from the player's telescope and space folder ranges, and lines through those points are
 * intersected pairwise to give the big corners. The static Instance exposes the component, and
 * ShowLines only adds debug drawing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraStars : MonoBehaviour
{
    public bool ShowLines = false;

    public Vector2 PointCenter = Vector2.zero;
    public Vector2 PointCenterZero = Vector2.zero;

    /// <summary>
    /// Plane through the origin with a normal along z, so every ray hit lands where z is 0.
    /// </summary>
    Plane plane = new Plane(new Vector3(0,0,-1),Vector3.zero);
    float dist;

    /// <summary>
    /// Marge is added to the chosen radius; MinimumRange is the smallest radius allowed before that
    /// addition.
    /// </summary>
    public float Marge = 50f;
    public float MinimumRange = 500f;

    public List<Vector2> BigTrapezium;
    public List<Vector2> LittleTrapezium;

    public List<Line> LinesLittleTrapezium;
    public List<Line> LinesBigTrapezium;


    /// <summary>
    /// Set in OnEnable, so with several of these components enabled the last one enabled wins.
    /// </summary>
    public static CameraStars Instance;
    public void OnEnable()
    {
        Instance = this;
    }

    private void Update()
    {
        LittleTrapezium = new List<Vector2>();

        dist = 0f;

        // Corners are collected in the order bottom-left, bottom-right, top-right, top-left, so
        // small edge i runs from corner i to corner i+1 and edge 3 wraps back to corner 0.
        var ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(0, 0, 0));
        plane.Raycast(ray, out dist);
        LittleTrapezium.Add(ray.GetPoint(dist));

        ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(GetComponent<Camera>().pixelWidth, 0, 0));
        plane.Raycast(ray, out dist);
        LittleTrapezium.Add(ray.GetPoint(dist));

        ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight, 0));
        plane.Raycast(ray, out dist);
        LittleTrapezium.Add(ray.GetPoint(dist));

        ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(0, GetComponent<Camera>().pixelHeight, 0));
        plane.Raycast(ray, out dist);
        LittleTrapezium.Add(ray.GetPoint(dist));


        ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(GetComponent<Camera>().pixelWidth / 2f, GetComponent<Camera>().pixelHeight / 2f, 0));
        plane.Raycast(ray, out dist);
        PointCenter = ray.GetPoint(dist);

        // Offset of the view centre from the camera's own x,y position.
        PointCenterZero = PointCenter - transform.position.ToVector2();


        if (ShowLines)
        {
            Debug.DrawLine(LittleTrapezium[0], LittleTrapezium[1], Color.cyan);
            Debug.DrawLine(LittleTrapezium[1], LittleTrapezium[2], Color.cyan);
            Debug.DrawLine(LittleTrapezium[2], LittleTrapezium[3], Color.cyan);
            Debug.DrawLine(LittleTrapezium[3], LittleTrapezium[0], Color.cyan);
        }
        LinesLittleTrapezium = new List<Line>();
        LinesLittleTrapezium.Add(new Line(LittleTrapezium[0], LittleTrapezium[1]));
        LinesLittleTrapezium.Add(new Line(LittleTrapezium[1], LittleTrapezium[2]));
        LinesLittleTrapezium.Add(new Line(LittleTrapezium[2], LittleTrapezium[3]));
        LinesLittleTrapezium.Add(new Line(LittleTrapezium[3], LittleTrapezium[0]));



        if (ShowLines)
        {
            for (var i = 0; i < 4; i++)
            {
                // Square size grows with the index (0, 5, 10, 15), so corner order can be read off
                // the debug view; corner 0 draws as a single point.
                DrawSquare(LittleTrapezium[i], 5 * i);
            }
        }


       
        tangentPoints = new List<Vector2>();

        // Example: telescope 300 and space folder 200 give 300, MinimumRange raises that to 500,
        // and Marge 50 makes rayon 550.
        var rayon = Mathf.Max(GameplayManager.Instance.Player.TelescopeRange, GameplayManager.Instance.Player.SpaceFolderRange);
        rayon = Mathf.Max(rayon, MinimumRange);

        rayon += Marge;
        for (var i = 0; i < 4; i++)
        {
            var slope = LinesLittleTrapezium[i].A;

            var x = 0f;
            var y = 0f;

            var x2 = 0f;
            var y2 = 0f;

            // When A is about zero the offset lies on an axis: if the edge's two x values differ
            // by less than 1 unit it is (±rayon, 0), otherwise (0, ±rayon).
            if(Mathf.Approximately(Mathf.Abs(slope),0))
            {
                if (Mathf.Abs(LinesLittleTrapezium[i].PointA.x - LinesLittleTrapezium[i].PointB.x)<1)
                {
                    x = rayon;
                    y = 0;
                    x2 = -rayon;
                    y2 = 0;
                }
                else
                {
                    x = 0;
                    y = rayon;
                    x2 = 0;
                    y2 = -rayon;
                }

            }
            else
           
            {
            // Otherwise the offset direction has slope -1/A, and x = rayon/√(slope²+1) gives a
            // vector of length rayon; for A = 1, slope = -1, coefficient = 2, delta = 8·rayon², so
            // x = rayon/√2 and y = -rayon/√2.
            slope = -1 / LinesLittleTrapezium[i].A;
            var coefficient = slope * slope + 1;
            var delta = -4 * coefficient * -(rayon * rayon);
            x = Mathf.Sqrt(delta) / (2 * coefficient);
            x2 = -Mathf.Sqrt(delta) / (2 * coefficient);

            y = slope * x;
            y2 = slope * x2;
            }

            var v1 = new Vector2(x, y);
            var v2 = new Vector2(x2, y2);

            // Of the two opposite candidates, the one closer to the edge's start point (taken
            // relative to the view centre) is kept, then moved onto the player's current star
            // position.
            var p = (LinesLittleTrapezium[i].PointA - PointCenter);
            if (Vector2.Distance(p, v1) < Vector2.Distance(p, v2))
            {
                tangentPoints.Add(v1 + GameplayManager.Instance.Player.CurrentStarPosition.ToVector2());
            }
            else
            {
                tangentPoints.Add(v2 + GameplayManager.Instance.Player.CurrentStarPosition.ToVector2());
            }

            if(ShowLines)
            DrawSquare(tangentPoints[tangentPoints.Count-1], Color.yellow, 20);
        }


        LinesBigTrapezium = new List<Line>();
        for (var i = 0; i < 4; i++)
        {
            // Each big edge is built from its offset point and the matching small edge, so big and
            // small indices stay aligned.
            LinesBigTrapezium.Add(new Line(tangentPoints[i], LinesLittleTrapezium[i]));
        }

        List<Vector2> ListBigtrapezium = new List<Vector2>();
        // Corner k is where big edges k and k+1 meet, with edge 3 wrapping round to edge 0.
        ListBigtrapezium.Add(LinesBigTrapezium[0].Intersection(LinesBigTrapezium[1]));
        ListBigtrapezium.Add(LinesBigTrapezium[1].Intersection(LinesBigTrapezium[2]));
        ListBigtrapezium.Add(LinesBigTrapezium[2].Intersection(LinesBigTrapezium[3]));
        ListBigtrapezium.Add(LinesBigTrapezium[3].Intersection(LinesBigTrapezium[0]));

        // Endpoints are rewritten so big edge i runs from corner i to corner i-1, and edge 0 ends
        // at corner 3.
        LinesBigTrapezium[0].PointA = ListBigtrapezium[0];
        LinesBigTrapezium[1].PointA = ListBigtrapezium[1];
        LinesBigTrapezium[2].PointA = ListBigtrapezium[2];
        LinesBigTrapezium[3].PointA = ListBigtrapezium[3];

        LinesBigTrapezium[0].PointB = ListBigtrapezium[3];
        LinesBigTrapezium[1].PointB = ListBigtrapezium[0];
        LinesBigTrapezium[2].PointB = ListBigtrapezium[1];
        LinesBigTrapezium[3].PointB = ListBigtrapezium[2];

        // This if covers only the next statement: when corners 0 and 1 are 1 unit apart or less,
        // BigTrapezium keeps its previous value even though LinesBigTrapezium has already been
        // replaced.
        if(Vector2.Distance(ListBigtrapezium[0],ListBigtrapezium[1])>1)

        BigTrapezium = ListBigtrapezium;

        if (ShowLines)
        {

            if (BigTrapezium.Count > 0)
            {
                Debug.DrawLine(BigTrapezium[0], BigTrapezium[1], Color.Lerp(Color.green, Color.blue, 0f));
                Debug.DrawLine(BigTrapezium[1], BigTrapezium[2], Color.Lerp(Color.green, Color.blue, 0.33f));
                Debug.DrawLine(BigTrapezium[2], BigTrapezium[3], Color.Lerp(Color.green, Color.blue, 0.66f));
                Debug.DrawLine(BigTrapezium[3], BigTrapezium[0], Color.Lerp(Color.green, Color.blue, 1));

                for (var i = 0; i < 4; i++)
                {
                    DrawSquare(BigTrapezium[i], 5 * i);
                }
            }
        }
    }

    public void DrawSquare(Vector2 point, float size =5f)
    {
        DrawSquare(point, Color.magenta, size);
     
    }

    /// <summary>
    /// Draws a square of side 2·size centred on point, and only while ShowLines is set; the
    /// two-argument overload draws it in magenta.
    /// </summary>
    public void DrawSquare(Vector2 point,Color color, float size =5f)
    {
        if (ShowLines)
        {
            var v0 = point + new Vector2(-size, -size);
            var v1 = point + new Vector2(size, -size);
            var v2 = point + new Vector2(size, size);
            var v3 = point + new Vector2(-size, size);

            Debug.DrawLine(v0, v1, color);
            Debug.DrawLine(v1, v2, color);
            Debug.DrawLine(v2, v3, color);
            Debug.DrawLine(v3, v0, color);
        }
    }
    /// <summary>
    /// Offset points for the four edges, rebuilt in every Update.
    /// </summary>
    List<Vector2> tangentPoints;
}
