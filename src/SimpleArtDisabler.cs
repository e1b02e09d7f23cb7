using UnityEngine;

// For disabling slot from showing up at all
public class SimpleArtDisabler : Core.Utils.BaseBehaviour
{
    protected override void Start()
    {
        base.Start();

        var conf = SimpleArtAB.Instance.GetCurrentGroup() as SimpleArtAB.SimpleArtGroup;
        // The cast gives null if the current group is not a SimpleArtGroup, which would throw
        // here.
        if (conf.scheme == SimpleArtAB.SimpleArtGroupType.ON)
        {
            // Objects tagged for removal are hidden only for the simplified group, once, at Start.
            this.gameObject.SetActive(false);
        }
    }
}
