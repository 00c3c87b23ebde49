/*
 * Gives an enemy movement behaviours: idle, chase, patrol, path following and orbiting. Each one
 * moves the Rigidbody2D and sets the Animator's facing values moveX, moveY and movement. Patrol
 * picks random free tiles and reaches them through IntelligentMoveToDirection, which plans a route
 * with PathFinding and then walks it with PathFollowing. Those two share path, pathFollowingIndex
 * and done, so one route is finished before the next is planned. CollisionAvoidance, Wander,
 * Smooth and ApplyAvoidance only return steering vectors, built from FieldOfView's visible targets
 * and the animator's facing. Start must run before any behaviour, since they all use rigidbody,
 * animator and path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using NaughtyAttributes;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(FieldOfView))]
public class SteeringBehaviours : MonoBehaviour
{
    [BoxGroup("Ground Tile")]
    public Tilemap tilemap;

    [BoxGroup("Movement")]
    [Range(0f, 100f)]
    public float speed;

    [BoxGroup("Movement")]
    public bool activeAvoidance;

    [BoxGroup("Smooth")]
    [Range(0f, 10f)]
    public float slowDownDistance = 1f;

    [BoxGroup("Smooth")]
    [Range(0f, 20f)]
    public float smoothMultiplier = 3f;

    [HideInInspector]
    public Rigidbody2D rigidbody;
    [HideInInspector]
    public Animator animator;
    private FieldOfView fieldOfView;

    // Smooth State Params
    private Vector2 steering;

    // Patrol State Params
    private Vector2 direction;

    // Path Following State Params
    private List<Vector2> path;

    [HideInInspector]
    public Vector2 lastDirection;
    /// <summary>
    /// Index of the point being walked toward. It is shared by every PathFollowing call and is
    /// reset only when IntelligentMoveToDirection plans a new route.
    /// </summary>
    private int pathFollowingIndex = 0;

    /*******************************************************/
    bool firstEntry = true;
    /// <summary>
    /// True when no planned route is in progress. It starts true so the first
    /// IntelligentMoveToDirection call plans one.
    /// </summary>
    bool done = true;
    bool next = false;
    private Vector2 lastPos;

    public void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        fieldOfView = GetComponent<FieldOfView>();
        // Starting at the current position puts the first patrol target at distance zero, so the
        // first PatrolMovement call picks a random tile right away.
        direction = rigidbody.position;
        path = new List<Vector2>();
    }

    /********************* ACTUAL BEHAVIOURS *********************/

    /********** Idle **********/
    public virtual void IdleMovement(Vector2 dirToLookAt)
    {
        UpdateViewLookingToDir(dirToLookAt, true);
    }

    /********** Chase **********/
    public virtual void ChaseMovement(Transform target, float stoppingDistance = 0f)
    {
        bool arrived;

        // Outside stoppingDistance the enemy moves straight at the target; inside it, it stands
        // still and the movement flag goes off.
        if (CalculateDistanceToTarget(target) > stoppingDistance)
        {
            arrived = false;
            MoveToDirection(target.position); ;
        }
        else
            arrived = true;

        UpdateViewLookingToDir(target.position, arrived);
    }

    /********** Patrol **********/
    public virtual void PatrolMovement(Vector2 radiusMaxMin)
    {
        // The arrival radius is rolled again on each call within radiusMaxMin, so the point where
        // a new tile is chosen varies from frame to frame.
        if (Vector2.Distance(rigidbody.position, direction) <= UnityEngine.Random.Range(radiusMaxMin.x, radiusMaxMin.y))
        {
            direction = RandomPointInsideTileMap(tilemap);
        }

        IntelligentMoveToDirection(direction, 1f);
        UpdateViewLookingToDir(direction, false);
    }

    /********** Path Following **********/
    public virtual bool PathFollowing(List<Vector2> points, Vector2 radiusMaxMin, bool repeat = true)
    {
        // Draw Path
        PathGenerator.DrawPathOnDebugMode(points, repeat);

        // points must hold an entry at pathFollowingIndex, so the index has to be reset whenever a
        // shorter list is passed in.
        Vector2 currentPoint = points[pathFollowingIndex];

        // The radius is rolled again every call. MoveToDirection returns false, so next does not
        // force an advance and only the arrival check does.
        if (HaveArrived(currentPoint, UnityEngine.Random.Range(radiusMaxMin.x, radiusMaxMin.y)) || next)
        {
            if (pathFollowingIndex < points.Count - 1)
                pathFollowingIndex++;
            else
            {
                if (repeat)
                    pathFollowingIndex = 0;
                else
                {
                    // Without repeat, the last point ends the path: this call returns true without
                    // moving, and the index stays on the last point.
                    return true;
                }
            }
        }

        next = MoveToDirection(points[pathFollowingIndex]);
        UpdateViewLookingToDir(points[pathFollowingIndex], false);

        return false;
    }

    /********** Orbitate Target **********/
    public virtual void OrbitateTarget(Transform target, float radius, float rotationSpeed = 80f)
    {
        if (Vector2.Distance(rigidbody.position, target.position) <= radius)
        {
            transform.RotateAround(target.position, new Vector3(0, 0, 1), rotationSpeed * Time.deltaTime);
            // RotateAround has just moved the transform along the circle. This target lies one
            // radius out from the body's position, along the direction from the target to the
            // moved transform.
            Vector2 dirToPoint = (Vector2)(transform.position - target.position).normalized * radius + rigidbody.position;
            MoveToDirection(dirToPoint);
            UpdateViewLookingToObject(target, false);
            // Undoes the tilt left by RotateAround while keeping its change of position.
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            MoveToDirection(target.position);
            UpdateViewLookingToObject(target, false);
        }
    }

    /********** Normal Methods **********/
    public virtual bool IntelligentMoveToDirection(Vector2 direction, float distance)
    {
        // A new route is planned only when the previous one has finished and the goal is still
        // farther than distance away. Otherwise the stored route keeps being followed.
        if (!HaveArrived(direction, distance) && done)
        {
            pathFollowingIndex = 0;
            path.Clear();
            // The route begins at the current position, and PathFinding's waypoints follow it.
            // With pathFollowingIndex at 0, the first point counts as reached at once.
            path.Add(rigidbody.position);

            path.AddRange(PathFinding(direction, 1f, 1f, 4, 2f));
        }

        // Passes a radius range of 0 to 2 without repeat. done becomes true when the last waypoint
        // is reached, which allows the next plan.
        if (path != null)
            done = PathFollowing(path, new Vector2(0, 2), false);

        return done;
    }

    public virtual bool MoveToDirection(Vector2 direction)
    {
        // MoveTowards caps the step at speed * deltaTime, so the body never overshoots the target.
        rigidbody.MovePosition(Vector2.MoveTowards(
            rigidbody.position,
            direction,
            speed * Time.deltaTime));

        lastPos = rigidbody.position;
        // Stores the target point, not a heading.
        lastDirection = direction;
        return false;
    }

    public Vector3 CollisionAvoidance(Vector2 direction)
    {
        GameObject goal = FindMostThreateningObstacle();
        Vector3 avoidance = new Vector3(0, 0, 0);
        if (goal != null)
        {
            avoidance.x = rigidbody.position.x - goal.transform.position.x;
            avoidance.y = rigidbody.position.y - goal.transform.position.y;

            Renderer goalRenderer = goal.GetComponent<Renderer>();

            avoidance.Normalize();
            if (goalRenderer)
            {
                // w is 1 at the edge of viewRadius and 2 on contact; at distance 2 with viewRadius
                // 4 it is 1.5.
                float w = Vector2.Distance(rigidbody.position, goal.transform.position) / fieldOfView.viewRadius;
                w = 2 - w;
                // The next line normalizes again, so scaling by the obstacle's size and w only
                // skews the direction. Its length becomes |direction| divided by the distance to
                // the obstacle.
                avoidance.Scale(new Vector3(goalRenderer.bounds.size.x * w, goalRenderer.bounds.size.y * w, 0));

                avoidance = avoidance.normalized * (direction.magnitude / Vector2.Distance(rigidbody.position, goal.transform.position));
            }
            else
                avoidance.Scale(new Vector3(1, 1, 0));

        }
        else
            avoidance.Scale(new Vector3(0, 0, 0));

        return avoidance;
    }

    public Vector3 Wander(Vector2 direction, Vector3 circleScale, Vector3 displacementScale)
    {
        // The circle and displacement sizes come from the arguments. The overload that follows
        // derives them from direction's length.
        float wanderNoise = 0.5f;

        // Genero un numero completamente random entre los 2 angulos que puede generarse los radios
        // Uso el angulo opuesto para generarlo
        float angle = 360 - fieldOfView.GetAngle();
        // Genero un angulo random entre los 2
        angle += UnityEngine.Random.Range(angle - wanderNoise, angle + wanderNoise);

        // Obtengo el last dir
        Vector3 lastDir = rigidbody.position;
        lastDir = lastDir.normalized;
        lastDir.Scale(circleScale);

        // Obtengo la normalizacion de la ultima direccion y la pongo en positivo
        Vector3 displacement = new Vector2(animator.GetFloat("moveX"), animator.GetFloat("moveY")).normalized;
        // Built from the facing that the View methods set: facing right (1, 0) gives (0, 1, 0),
        // and after the flip (0, -1, 0).
        displacement = new Vector3(1, 1, 0) - displacement;
        displacement *= -1;
        displacement.Normalize();

        // Escalo ese vector
        displacement.Scale(displacementScale);

        // Seteo el angulo
        displacement = setAngle(displacement, angle);

        // Sumo los 2 vectores
        Vector3 wanderDir = lastDir + displacement;
        Debug.DrawLine(rigidbody.position, wanderDir, Color.blue);

        // Normalizo el vector resultante
        wanderDir = wanderDir.normalized * (direction.magnitude / Vector2.Distance(rigidbody.position, direction));

        return wanderDir;
    }

    public Vector3 Wander(Vector2 direction)
    {
        // The circle scale is direction's length and the displacement scale is half of it. The
        // rest repeats the steps of the overload above.
        Vector3 circleScale = new Vector3(direction.magnitude, direction.magnitude, 0);
        Vector3 displacementScale = new Vector3(direction.magnitude / 2, direction.magnitude / 2, 0);

        float wanderNoise = 0.5f;

        // Genero un numero completamente random entre los 2 angulos que puede generarse los radios
        // Uso el angulo opuesto para generarlo
        float angle = 360 - fieldOfView.GetAngle();
        // Genero un angulo random entre los 2
        angle += UnityEngine.Random.Range(angle - wanderNoise, angle + wanderNoise);

        // Obtengo el last dir
        Vector3 lastDir = rigidbody.position;
        lastDir = lastDir.normalized;
        lastDir.Scale(circleScale);

        // Obtengo la normalizacion de la ultima direccion y la pongo en positivo
        Vector3 displacement = new Vector2(animator.GetFloat("moveX"), animator.GetFloat("moveY")).normalized;
        displacement = new Vector3(1, 1, 0) - displacement;
        displacement *= -1;
        displacement.Normalize();

        // Escalo ese vector
        displacement.Scale(displacementScale);

        // Seteo el angulo
        displacement = setAngle(displacement, angle);

        // Sumo los 2 vectores
        Vector3 wanderDir = lastDir + displacement;
        Debug.DrawLine(rigidbody.position, wanderDir, Color.blue);

        // Normalizo el vector resultante
        wanderDir = wanderDir.normalized * (direction.magnitude / Vector2.Distance(rigidbody.position, direction));

        return wanderDir;
    }

    public Vector2 Smooth(Vector2 direction)
    {
        // Condiciones iniciales
        Vector2 velocity = Vector2.zero;

        Vector2 targetOffset = direction - (Vector2)transform.position;
        Vector2 desiredVelocity = targetOffset.normalized * speed;
        steering = desiredVelocity - velocity;
        velocity += steering * Time.deltaTime;
        float distance = Mathf.Clamp01(targetOffset.magnitude / slowDownDistance);
        // At 0.5 units away with slowDownDistance 1, smoothMultiplier 3, speed 4 and deltaTime
        // 0.02, the result is 4 * 0.02 * 0.5 * 3 = 0.12 toward the target, before the last
        // scaling.
        velocity *= distance * smoothMultiplier;
        velocity *= (direction.magnitude / Vector2.Distance(rigidbody.position, direction));

        return velocity;
    }

    public Vector2 ApplyAvoidance(Vector2 avoid, Vector2 direction)
    {
        GameObject goal = FindMostThreateningObstacle();
        if (goal != null)
        {
            //Los signos se multiplican , ejemplo , objeto en la derecha es positivo  
            //si el avoidance es lado derecho(negativo) , -(-1 * = 1) si el objeto esta a la derecha 
            if (goal.transform.position.x > rigidbody.position.x)
                avoid.x = avoid.x * -1;

            // Only x is changed. It grows as the obstacle gets closer and reaches zero at the edge
            // of viewRadius.
            avoid.x = avoid.x * (fieldOfView.viewRadius - Vector2.Distance(goal.transform.position, rigidbody.position));
        }

        return avoid;
    }

    public virtual float CalculateDistanceToTarget(Transform target)
    {
        return Vector2.Distance(rigidbody.position, target.position);
    }

    public Vector2 RandomPointInsideTileMap(Tilemap tilemap)
    {
        Vector2 pos;
        do
        {
            // The bounds are ints, so the integer Random.Range is used and the max is excluded.
            // Every candidate is a whole cell coordinate.
            pos = new Vector2(UnityEngine.Random.Range(tilemap.cellBounds.xMin, tilemap.cellBounds.xMax),
            UnityEngine.Random.Range(tilemap.cellBounds.yMin, tilemap.cellBounds.yMax));

        } while (!tilemap.HasTile((Vector3Int)ToInt2(pos)) || Physics2D.OverlapCircle(pos, 2.5f) != null);

        // Converts the chosen cell to a world position through the object named Grid.
        return GameObject.Find("Grid").GetComponent<GridLayout>().CellToWorld((Vector3Int)ToInt2(pos));
    }

    public static Vector2Int ToInt2(Vector2 v)
    {
        // Truncates toward zero: (-1.7, 2.9) becomes (-1, 2).
        return new Vector2Int((int)v.x, (int)v.y);
    }

    public GameObject FindMostThreateningObstacle()
    {
        GameObject mostThreatening = null;
        // El radio es maximo por defecto
        float distance = fieldOfView.viewRadius;

        foreach (Transform t in fieldOfView.visibleTargets)
        {
            float current = Vector2.Distance(rigidbody.position, t.position);
            // Each target is checked against the smallest distance so far.
            if (current <= distance)
            {
                mostThreatening = t.gameObject;
                distance = current;
            }
        }

        return mostThreatening;
    }

    public Vector3 setAngle(Vector3 vector, float value)
    {
        float len = vector.magnitude;
        // Keeps the vector's length but replaces its direction with the angle, taken in radians. z
        // is dropped.
        vector.x = Mathf.Cos(value) * len;
        vector.y = Mathf.Sin(value) * len;

        return new Vector3(vector.x, vector.y, 0);
    }

    /*************************************************************/

    public List<Vector2> PathFinding(Vector2 direction, float radius = 2f, float distance = 5f, int resolution = 6, float distancePadding = 2f)
    {
        Vector2 initialPoint = transform.position;
        List<Vector2> chosenRoute = new List<Vector2>();
        List<PathNode> openList = new List<PathNode>();
        List<Vector2> points = new List<Vector2>();
        float startDistance = distance;
        int iterations = 1000;
        int knots = -1;
        int knotCounter = 0;
        int mainCont = 0;
        float angle = 0;
        // Greedy search: each pass rings initialPoint with candidates at the current step
        // distance, filters them, and appends the one with the lowest F, which becomes the next
        // initialPoint. The goal itself is never added. The loop ends when the last point is
        // within one step of it.
        while (Vector2.Distance(initialPoint, direction) > distance)
        {
            mainCont++;
            points.AddRange(PathGenerator.FigurePath(initialPoint, distance, resolution, false, angle));
            // Drops candidates whose ray from initialPoint is blocked or that have a collider
            // within radius.
            points = RemoveCollisions(initialPoint, points, radius);
            // Measured from the agent's own position, not from initialPoint.
            points = RemoveNoOptimalPoints(points, transform.position, distance - 0.4f);
            foreach (var item in points)
            {
                // Each node gets the grid cost to the goal and the cost from initialPoint, with
                // initialPoint stored as its origin.
                openList.Add(new PathNode(item, CalculateDistanceCost(item, direction), CalculateDistanceCost(initialPoint, item), initialPoint));
            }

            PathNode chosenPoint = null;

            // OPEN LIST NOT EMPTY
            if (openList.Count > 0)
            {
                // Estimation of heuristics (gCost)
                chosenPoint = GetLowestFCostNode(openList);
                chosenRoute.Add(chosenPoint.GetPoint());

                points.Clear();
                openList.Clear();

                // Check if the path crosses itself
                knots = CheckForKnots(chosenRoute, distance / 2);

                if (knots != -1)
                {
                    // A loop cuts the route from the index CheckForKnots found, and the next ring
                    // is drawn one unit wider to step past it.
                    chosenRoute.RemoveRange(knots, chosenRoute.Count - knots);
                    knotCounter++;
                    knots = -1;
                    distance += 1;
                }
                else
                {
                    // Once a pass has no loop, the step goes back to its starting size.
                    if (knotCounter > 0 && distance > startDistance)
                        distance = startDistance;
                }

                initialPoint = chosenRoute[chosenRoute.Count - 1];

                if (Vector2.Distance(chosenRoute[chosenRoute.Count - 1], direction) < distance)
                    distance = Vector2.Distance(chosenRoute[chosenRoute.Count - 1], direction);

            }
            // OPEN LIST EMPTY
            else
                break;

            // Gives up if the route wanders ten times farther than the start distance, after 1000
            // loop cuts, or after 5000 passes.
            if (Vector2.Distance(initialPoint, direction) >= (Vector2.Distance(transform.position, direction) * 10)
                || knotCounter >= iterations || mainCont >= 5000)
                break;
        }

        return chosenRoute;
    }

    private List<Vector2> RemoveNoOptimalPoints(List<Vector2> points, Vector2 startZone, float radiusRange)
    {
        List<Vector2> filteredPoints = new List<Vector2>();
        float distancePadding = 1;

        foreach (Vector2 point in points)
        {
            // The required distance grows by 0.2 of radiusRange for each later point in the list.
            // With radiusRange 0.6, the first four points need 0.6, 0.72, 0.84 and 0.96.
            if (Vector2.Distance(point, startZone) >= radiusRange * distancePadding)
                filteredPoints.Add(point);

            distancePadding += 0.2f;
        }

        return filteredPoints;
    }

    private int CheckForKnots(List<Vector2> points, float distance)
    {
        for (int i = 0; i < points.Count; i++)
        {
            for (int j = 0; j < points.Count; j++)
            {
                if (Vector2.Distance(points[i], points[j]) <= distance && i != j)
                {
                    // Returns the first j found for the lowest i. For i = 0, that is the earliest
                    // point lying within distance of the route's first point.
                    return j;
                }
            }
        }
        return -1;
    }

    private List<Vector2> RemoveCollisions(Vector2 pivot, List<Vector2> points, float radius = 0f, List<string> skipTags = null)
    {
        List<Vector2> nonCollisions = new List<Vector2>();
        List<RaycastHit2D> hits;
        bool collideRadius = false;

        foreach (var point in points)
        {
            // The ray is exactly as long as the segment, so colliders beyond the point don't
            // count.
            hits = new List<RaycastHit2D>(Physics2D.RaycastAll(pivot, point - pivot, Vector2.Distance(pivot, point)));
            // Hits on any object with the same name as this one are ignored.
            hits.RemoveAll(x => x.transform.name.Equals(transform.name));
            if (skipTags != null)
                foreach (string tag in skipTags)
                    hits.RemoveAll(x => x.collider.CompareTag(tag));

            if (radius > 0)
            {
                // Colliders carrying this object's own tag are ignored. With radius 0, no overlap
                // test is made.
                collideRadius = CheckForCollisionsRadius(point, radius, new List<string>() { transform.tag });
            }

            if (hits.Count == 0 && !collideRadius)
                nonCollisions.Add(point);
        }

        return nonCollisions;
    }

    public static bool CheckForCollisionsRadius(Vector2 point, float radius, List<string> tagExeptions = null)
    {
        List<Collider2D> hits = new List<Collider2D>(Physics2D.OverlapCircleAll(point, radius));

        if (tagExeptions != null && hits != null)
            for (int i = 0; i < tagExeptions.Count; i++)
            {
                // Removes every collider carrying an excepted tag. Any collider that remains
                // counts as a collision.
                hits.RemoveAll(x => x.CompareTag(tagExeptions[i]));
            }

        if (hits.Count > 0)
            return true;

        return false;
    }

    private int CalculateDistanceCost(Vector2 a, Vector2 b)
    {
        int MOVE_STRAIGHT_COST = 10;
        int MOVE_DIAGONAL_COST = 14;
        // The differences are truncated to ints: a delta of (3.7, -1.2) gives 3 and 1, costing 14
        // * 1 + 10 * 2 = 34.
        int xDistance = Mathf.Abs((int)(a.x - b.x));
        int yDistance = Mathf.Abs((int)(a.y - b.y));
        int remaining = Mathf.Abs(xDistance - yDistance);
        return MOVE_DIAGONAL_COST * Mathf.Min(xDistance, yDistance) + MOVE_STRAIGHT_COST * remaining;
    }

    private PathNode GetLowestFCostNode(List<PathNode> pathNodeList)
    {
        PathNode lowestFCostNode = null;

        try
        {
            // On an empty list the exception is swallowed and null is returned, since the loop
            // below does not run.
            lowestFCostNode = pathNodeList[0];
        }
        catch (ArgumentOutOfRangeException)
        {

        }

        for (int i = 1; i < pathNodeList.Count; i++)
        {
            // Strict less-than, so the earliest node wins a tie.
            if (pathNodeList[i].GetF() < lowestFCostNode.GetF())
            {
                lowestFCostNode = pathNodeList[i];
            }
        }
        return lowestFCostNode;
    }

    public bool HaveArrived(Vector2 destination, float radius)
    {
        if (Vector2.Distance(rigidbody.position, destination) <= radius)
            return true;

        return false;
    }

    public virtual void UpdateViewLookingToDir(Vector2 dir, bool arrived)
    {
        Vector2 lookAt = dir - rigidbody.position;
        // Gives a signed angle from the right axis, between -180 and 180, negative below the body.
        float direction = lookAt.y >= 0 ? 1 : -1;
        float angle = Vector2.Angle(Vector2.right, lookAt) * direction;

        // The bounds are exclusive, so exact diagonals fall to the last branch: a look vector of
        // (1, 1) is 45 degrees and faces left.
        if (angle > -135f && angle < -45f)
        {
            // Down
            ViewDown(animator);
        }
        else if (angle > -45f && angle < 45f)
        {
            // Right
            ViewRight(animator);
        }
        else if (angle > 45f && angle < 135f)
        {
            // Up
            ViewUp(animator);
        }
        else
        {
            // Left
            ViewLeft(animator);
        }

        // The walk animation plays only while the caller reports not having arrived.
        animator.SetBool("movement", !arrived);
    }

    public virtual void UpdateViewLookingToObject(Transform obj, bool arrived)
    {
        // Same sector test as UpdateViewLookingToDir, but aimed at a Transform's position.
        Vector2 lookAt = (Vector2)obj.position - rigidbody.position;
        float direction = lookAt.y >= 0 ? 1 : -1;
        float angle = Vector2.Angle(Vector2.right, lookAt) * direction;

        if (angle > -135f && angle < -45f)
        {
            // Down
            ViewDown(animator);
        }
        else if (angle > -45f && angle < 45f)
        {
            // Right
            ViewRight(animator);
        }
        else if (angle > 45f && angle < 135f)
        {
            // Up
            ViewUp(animator);
        }
        else
        {
            // Left
            ViewLeft(animator);
        }

        animator.SetBool("movement", !arrived);
    }

    public void ViewDown(Animator animator)
    {
        // Wander reads these moveX and moveY values back as the current facing.
        animator.SetFloat("moveX", 0);
        animator.SetFloat("moveY", -1);
    }

    public void ViewUp(Animator animator)
    {
        animator.SetFloat("moveX", 0);
        animator.SetFloat("moveY", 1);
    }

    public void ViewRight(Animator animator)
    {
        animator.SetFloat("moveX", 1);
        animator.SetFloat("moveY", 0);
    }

    public void ViewLeft(Animator animator)
    {
        animator.SetFloat("moveX", -1);
        animator.SetFloat("moveY", 0);
    }
}
