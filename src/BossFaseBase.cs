/*
 * Groups boss components under one phase. StartFase collects its children on first use and
 * activates each one, and ComponentDied tells the parent BossBase when the last one goes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossFaseBase : MonoBehaviour
{
    private BossBase boss;

    private bool initialized;
    private List<GameObject> components = new List<GameObject>();
    // Use this for initialization

    public void Initialize()
    {
        this.boss = this.transform.parent.GetComponent<BossBase>();
        foreach (Transform child in transform)
        {
            components.Add(child.gameObject);
        }
        this.initialized = true;
    }

    public void StartFase()
    {

        if (!this.initialized)
        {
            this.Initialize();
        }

        foreach (GameObject component in components)
        {
            component.GetComponent<BossComponentBase>().Activate();
        }
    }

    public void ComponentDied(GameObject deadComponent)
    {

        Destroy(deadComponent);

        Debug.Log(transform.childCount);
        // Destroy takes effect at the end of the frame, so the dying component is still counted
        // here. A count of 1 means it was the last.
        if (transform.childCount == 1)
        {
            FaseOver();
        }
    }

    protected virtual void FaseOver()
    {
        boss.FaseOver();
    }
}
