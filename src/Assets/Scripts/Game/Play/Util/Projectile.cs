/*
 * Previews and launches a ballistic shot from a rigidbody toward a target transform, using a
 * LineRenderer that Awake adds for the preview. Awake must run before any drawing: it creates the
 * renderer and sizes projectilePos to wavePointCount, which drawPath indexes directly. drawPath
 * samples SampleParabola at even fractions of the path and writes both the renderer vertices and
 * projectilePos. throwBall hands the result of GetBallisticVel to the rigidbody. The static
 * instance points at whichever component ran Awake last.
 */
using UnityEngine;


public class Projectile : MonoBehaviour
{

    public static Projectile instance;
    
    public Transform SourcePos;
    public Transform target;
    [Range(1f, 100f)] public float projectileHeight;

    LineRenderer lineRenderer;
    /// <summary>
    /// Serves two roles: the flight time in GetBallisticVel's angle formula, and the source of the
    /// point count (time * 50) in DrawTraject and UpdateTrajectory.
    /// </summary>
    [Range(1f, 3f)] public float time = 1f;
    public Vector3[] projectilePos;
    /// <summary>
    /// Grows on every SampleParabola call and is never reset here.
    /// </summary>
    internal float totalDistance = 0;
    public Color c1 = Color.yellow;
    public Color c2 = Color.red;
    public int wavePointCount = 25;
    public bool ShowInSceneView = true;
    public bool showPath = true;
    public Rigidbody rBody;
    bool isThrow = false;
    
    void Awake()
    {
        instance = this;
        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.SetColors(c1, c2);
        lineRenderer.SetWidth(0.05f, 0.05f);
        // The vertex count must match projectilePos, because drawPath writes the same index into
        // both.
        lineRenderer.SetVertexCount(wavePointCount);
        projectilePos = new Vector3[wavePointCount];
    }
    void Start()
    {
    }

    void changeProjectileTime(){
    }

    void DrawTraject(Vector3 startPos, Vector3 startVelocity)
    {
        float timeStep = time * 50f;
        Vector3 targetDir = (startPos) - (target.position);

        lineRenderer.SetVertexCount((int)timeStep);
        Vector3 originalPos = startPos;
        Vector3 originalVel = startVelocity;
        Vector3 gravityDir = new Vector3(targetDir.x, Physics.gravity.y, Physics.gravity.x);

        for (int i = 0; i < (int)timeStep; ++i)
        {
            lineRenderer.SetPosition(i, new Vector3(targetDir.x,originalPos.y,originalPos.x));

            originalVel += gravityDir*Time.fixedDeltaTime; //accelaration                  
            originalPos += originalVel * Time.fixedDeltaTime;
        }
    }

   

    void UpdateTrajectory(Vector3 initialPosition, Vector3 initialVelocity, Vector3 gravity) {

        float timeStep = time * 50f;
        // Each step lasts 1 / |v|, so the first step moves about one unit along the path. A zero
        // initial velocity gives an infinite step.
        float tempDT = 1f / initialVelocity.magnitude;

        // With time = 1 this is 50 vertices. With time = 3 it is 150.
        lineRenderer.SetVertexCount((int)timeStep);
        Vector3 position = initialPosition;
        Vector3 velocity = initialVelocity;
        for (int i = 0; i < (int)timeStep; ++i) {

            lineRenderer.SetPosition(i, position);

			// Uses the constant-acceleration update, applied before velocity changes so each step
			// starts from that step's velocity.
			position += velocity * tempDT + 0.5f * gravity * tempDT * tempDT;
			velocity += gravity * tempDT;
		}

	}
    public void throwBall()
    {
        isThrow = true;
        // Leaving kinematic mode lets physics move the body, so the velocity set next takes
        // effect.
        rBody.isKinematic = false;
		rBody.interpolation = RigidbodyInterpolation.Interpolate;
        rBody.velocity = GetBallisticVel();
    
    }
    public Vector3 GetBallisticVel()
    {
        Vector3 dir = target.position - rBody.transform.position; // get target direction
        float h = dir.y;                         // get height difference
        dir.y = 0;                               // retain only the horizontal direction
        float dist = dir.magnitude;              // get horizontal distance
        // Solves tan(a) = g·t²/(2·dist). For example, time = 1 and dist = 4.9 gives atan(1), which
        // is 45°.
        float a = Mathf.Atan(9.8f * (time * time) / (2 * dist)); // proj angle to hit the target
        // Puts height equal to dist·tan(a) on the flat direction, so dir.normalized points up at
        // angle a. At 45° that is 4.9 up over 4.9 across.
        dir.y = dist * Mathf.Tan(a);             // set dir to the  elevation angle
        dist += h / Mathf.Tan(a);                // correct for small height differences

        // calculate the velocity magnitude
        float vel = dist * Physics.gravity.magnitude / Mathf.Sin(2 * a);
        float velr = Mathf.Sqrt(Mathf.Abs(vel));
        // As a side effect, turns the body to face the target.
        rBody.transform.transform.LookAt(target);
        return velr * dir.normalized;
    }
    public void drawPath(Vector3 startPos, Vector3 endPos,float height)
    {
        Vector3 prevPos = startPos;
        // i is a float so that i / wavePointCount gives fractions. With 25 points, t runs 0, 0.04,
        // …, 0.96.
        for (float i = 0; i < wavePointCount; i++)
        {
            Vector3 currentPos = SampleParabola(startPos, endPos, height, i / wavePointCount);
            Color col = i % 2 != 0 ? Color.green : Color.red;
            // SetColors colours the whole line, so only the last pass counts. With 25 points i
            // ends at 24, which is even, so the start colour is red.
            lineRenderer.SetColors(col, c1);
            // Each vertex takes the sample from the previous pass. Vertex 0 and vertex 1 are both
            // the start, and vertex i is the sample at (i - 1)/n.
            lineRenderer.SetPosition((int)i, prevPos);
            projectilePos[(int)i] = prevPos;
            prevPos = currentPos;
        }
        // Replaces the last vertex with the exact end point. projectilePos keeps the sample at
        // 23/25 in that slot.
        lineRenderer.SetPosition(wavePointCount - 1, endPos);
    }
    Vector3 SampleParabola(Vector3 start, Vector3 end , float height,float t)
    {
        //start		: Starting coordinate
        // end		: Ending coordinate , may be anywhere in 3D space
        // height	: Height of parabola ,  // t		: Point D( x, y, 0), where "x" and "y" are orthogonal axis. 0 <= t <= 1
        if (Mathf.Abs(start.y - end.y) < 0.1f)
        {
            //start and end are roughly level, pretend they are - simpler x and sin(t * Mathf.PI) * height;
            Vector3 travelDirection = (end - start);
            Vector3 result = start + t * travelDirection;
            // sin(t·π) is 0 at both ends and peaks at t = 0.5, so the arc reaches its full height
            // halfway.
            result.y += Mathf.Sin(t * Mathf.PI) * height; //add parabola - sin(t * Mathf.PI) * height;
            totalDistance += Vector3.Distance(start, end);
            return result;
            
        }
        else
        {
            //start and end are not level, gets more complicated
            Vector3 travelDirection = end - start;
            Vector3 levelDirectionEnd = end - new Vector3(start.x, end.y, start.z);
            Vector3 right = Vector3.Cross(travelDirection, levelDirectionEnd);
            // up is perpendicular to the travel direction, in the vertical plane that contains it.
            Vector3 up = Vector3.Cross(right, travelDirection);
            // Tracing start (0,0,0) to end (1,1,0) gives up = (1,-1,0), which the flip turns into
            // (-1,1,0). The reverse slope gives (1,1,0) with no flip. Either way the arc bows
            // upward.
            if (end.y > start.y) up = -up;

            Vector3 result = start + t * travelDirection;
            result += Mathf.Sin(t * Mathf.PI) * height * up.normalized; //add parabola - sin(t * Mathf.PI) * height;
            totalDistance += Vector3.Distance(start, end); 
            return result;
        }
    }
}
