using System.Collections.Generic;
using UnityEngine;

namespace Kanga
{
    /// <summary>
    /// An A/B test: a player with no saved group is put in one by weight, and that group is saved
    /// under the test's name and read back from then on.
    /// </summary>
    public abstract class ClientAB : MonoBehaviour
    {
        protected List<Group> m_groups = new List<Group>();

        protected ClientAB()
        {
            SetGroups();
        }

        protected abstract void SetGroups();

        public abstract string GetClientABTestName();

        public Group GetCurrentGroup()
        {
            string saved = PlayerPrefs.GetString(GetClientABTestName(), "");
            Group current = m_groups.Find(group => group.name == saved);
            if (current == null)
            {
                int total = 0;
                m_groups.ForEach(group => total += group.weight);
                int pick = Random.Range(0, total);
                current = m_groups.Find(group => (pick -= group.weight) < 0);
                PlayerPrefs.SetString(GetClientABTestName(), current.name);
            }
            return current;
        }

        public class Group
        {
            public string name;
            public int weight;

            public Group(string name, int weight)
            {
                this.name = name;
                this.weight = weight;
            }
        }
    }
}
