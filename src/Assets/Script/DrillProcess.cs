/*
 * When this object enters a RepairPatch trigger before the game ends, a new prefab line is
 * spawned. The line is then traced along this object's x and z path every 0.1 seconds until the
 * object leaves the trigger.
 */
using UnityEngine;

public class DrillProcess : MonoBehaviour
{
    public GameObject prefab;
    private GameObject skid;
    private LineRenderer line_renderer;

    // Line Renderer
    int index;
    int count;



    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="RepairPatch" && !DataStorage.game_end)
        {
            GenerateSkid();
            ProcessStart();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "RepairPatch")
        {
            // CancelInvoke cancels every pending Invoke on this component, which ends the
            // repeating SkidGenerate.
            CancelInvoke();
        }
    }

    void GenerateSkid()
    {
        // Each entry spawns a separate line object and restarts index at 0 for it.
        skid = Instantiate(prefab);
        skid.transform.position = new Vector3(-0.19f, -1.075f, 0.022f);
        line_renderer = skid.GetComponent<LineRenderer>();
        index = 0;
    }

    void ProcessStart()
    {
        InvokeRepeating("SkidGenerate", 0.1f, 0.1f);
    }


    void SkidGenerate()
    {
        // Grows the line by one vertex so index is a valid slot: after three calls the vertices
        // are 0 to 2.
        line_renderer.SetVertexCount(index + 1);
        Vector3 pos = new Vector3(transform.position.x, 1.1f, transform.position.z);
        line_renderer.SetPosition(index, pos);
        index++;
        count++;
        
    }
}
