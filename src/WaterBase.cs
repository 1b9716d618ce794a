/*
 * Base for the objects a WaterSwitch toggles; ChangeState does nothing unless overridden.
 */
using UnityEngine;

public class WaterBase : MonoBehaviour
{

    public virtual void ChangeState()
    {

    }
}
