using UnityEngine;

namespace NumberInputControl
{
    /// <summary>
    /// The states of the plus button (Add), the minus button (Dec) and the field (Input).
    /// </summary>
    public class NumberInputSkinDefine
    {
        public Color AddNormal { get; set; }

        public Color AddHighlight { get; set; }

        public Color AddPressed { get; set; }

        public Color AddDisable { get; set; }

        public Color DecNormal { get; set; }

        public Color DecHighlight { get; set; }

        public Color DecPressed { get; set; }

        public Color DecDisable { get; set; }

        public Color InputNormal { get; set; }

        public Color InputHighlight { get; set; }

        public Color InputPressed { get; set; }

        public Color InputDisable { get; set; }
    }
}
