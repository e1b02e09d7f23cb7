/*
 * Defines the client A/B test named simple_art. Each of its groups carries a scheme that
 * simple-art components read to decide whether to use simplified art.
 */
using UnityEngine;

public class SimpleArtAB : Kanga.ClientAB
{
    private const string SIMPLE_ART_AB_TEST = "simple_art";
    private const string GROUP_A_NAME = "A";
    private const string GROUP_B_NAME = "B";

    public SimpleArtAB() : base() {}

    public static SimpleArtAB Instance
    {
        get
        {
            return Core.Utils.MonoSingleton<Kanga.ClientAB>.GetTypedInstance<SimpleArtAB>();
        }
    }

    protected override void SetGroups()
    {
        // Both groups get weight 25; group A keeps the normal art and group B turns simplified art
        // on.
        this.m_groups.Add(new SimpleArtGroup(GROUP_A_NAME, 25, SimpleArtGroupType.OFF));
        this.m_groups.Add(new SimpleArtGroup(GROUP_B_NAME, 25, SimpleArtGroupType.ON));
    }

    public override string GetClientABTestName()
    {
        return SIMPLE_ART_AB_TEST;
    }

    public class SimpleArtGroup : Group
    {
        /// <summary>
        /// Callers read this after casting the current group to SimpleArtGroup.
        /// </summary>
        public SimpleArtGroupType scheme;

        public SimpleArtGroup(string name, int weight, SimpleArtGroupType groupType)
		: base(name, weight)
        {
            scheme = groupType;
        }
    }

    public enum SimpleArtGroupType
    {
        OFF,
        ON,
    }
}
