// Stands in for TextMeshPro, which can't be had here: a text that prints what it is set to.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        string value;

        public string text
        {
            get { return value; }
            set { this.value = value; Engine.Show(name + " text = " + value); }
        }
    }
}
