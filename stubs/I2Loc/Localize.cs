// Stand-in for I2 Localization's Localize component, written for this project: the Text on its object shows the term.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string Term { get; set; }

        public void SetTerm(string primary)
        {
            Term = primary;
            var text = GetComponent<Text>();
            if (text != null) text.text = ScriptLocalization.Get(primary);
        }
    }
}
