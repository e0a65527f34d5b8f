using UnityEngine;

/// <summary>
/// Points this object at the Level Manager's next objective every frame.
/// </summary>
public class ArrowScript : MonoBehaviour
{
    public TargetObjectives tObjectives;
    public Transform target;
    
    private void Awake()
    {
        if (target != null)
        {
            tObjectives = GameObject.Find("Level Manager").GetComponent<TargetObjectives>();
        }       
    }

    // Start is called before the first frame update
    void Start()
    {
               
    }

    // Update is called once per frame
    void Update()
    {
        target = tObjectives.getNextObjective();
        if (target != null)
        {
            transform.LookAt(target.position);
        } else
        {
            // With no objective left the arrow hides itself, and Update stops running while it is
            // inactive.
            gameObject.SetActive(false);
        }
        
    }


}
