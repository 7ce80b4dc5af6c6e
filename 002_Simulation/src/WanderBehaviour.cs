/// <summary>
/// Keeps a wander target for an enemy transform and replaces it on a timer or on arrival.
/// PickNewWanderPoint rotates a forward offset of random length up to destinationRange by a random
/// rotation, so the point lies inside a sphere of that radius around the world origin, not around
/// the enemy, and may have any height; it also resets countdown. Tick subtracts deltaTime and picks
/// again when countdown reaches zero or the horizontal offset is within destinationMaxDistance,
/// compared squared: with max 4, an offset of (3, y, 2) gives 13 ≤ 16 and picks again.
/// ReflectWanderPoint mirrors the offset across the plane normal to the enemy's forward without
/// resetting countdown.
/// </summary>
internal sealed class WanderBehaviour
    {
        private UnityEngine.Vector3 wanderPoint;
        private float countdown;
        private UnityEngine.Transform enemyTransform;
        private float destinationCountdown = 10;
        private float destinationRange = 50;
        private float destinationMaxDistance = 4;

        public WanderBehaviour(UnityEngine.Transform enemyTransform, float destinationCountdown, float destinationRange,
            float destinationMaxDistance)
        {
            this.enemyTransform = enemyTransform;
            this.destinationCountdown = destinationCountdown;
            this.destinationRange = destinationRange;
            this.destinationMaxDistance = destinationMaxDistance;
            PickNewWanderPoint();
        }

        public UnityEngine.Vector3 GetWanderPoint()
        {
            return wanderPoint;
        }

        private void SetWanderPoint(UnityEngine.Vector3 destination)
        {
            wanderPoint = destination;
        }

        public UnityEngine.Vector3 GetDirectionToPoint()
        {
            return (GetWanderPoint() - enemyTransform.position).normalized;
        }

        public void ReflectWanderPoint()
        {
            UnityEngine.Vector3 vector = (GetWanderPoint() - enemyTransform.position);
            UnityEngine.Vector3 reflected = UnityEngine.Vector3.Reflect(vector, enemyTransform.forward);
            SetWanderPoint(enemyTransform.position + reflected);
        }

        public void DrawGizmo()
        {
            UnityEngine.Gizmos.DrawSphere(GetWanderPoint(), destinationMaxDistance);
        }

        public void Tick(float deltaTime)
        {
            UnityEngine.Vector3 distance = (GetWanderPoint() - enemyTransform.position);
            distance.y = 0;
            countdown -= deltaTime;
            if (countdown <= 0 || distance.sqrMagnitude <= destinationMaxDistance * destinationMaxDistance)
            {
                PickNewWanderPoint();
            }
        }

        private void PickNewWanderPoint()
        {
            UnityEngine.Vector3 destination = new UnityEngine.Vector3(0, 0, UnityEngine.Random.Range(0, destinationRange));
            UnityEngine.Quaternion rot = UnityEngine.Random.rotation;
            destination = rot * destination;
            SetWanderPoint(destination);
            countdown = destinationCountdown;
        }
    }
