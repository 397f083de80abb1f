// Stand-in for Unity's NavMeshAgent, written from what src/ calls: no navigation mesh; each frame
// the agent walks its object straight toward the destination over the ground, at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        void Update()
        {
            if (destination is Vector3 target)
            {
                Vector3 way = new Vector3(target.x - transform.position.x, 0, target.z - transform.position.z);
                float step = System.Math.Min(speed * Time.deltaTime, way.magnitude);
                transform.position += way.normalized * step;
            }
        }
    }
}
