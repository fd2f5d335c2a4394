using OwnBuilt.UI;
using UnityEngine;

namespace NumberInputControl
{
    /// <summary>
    /// Builds a root holding NumberInput, with the plus, minus and field objects as its children.
    /// </summary>
    public class NumberInputCreator
    {
        public GameObject Create()
        {
            var root = new GameObject("NumberInput");
            var numberInput = root.AddComponent<NumberInput>();
            numberInput.MinusGo = new GameObject("Minus");
            numberInput.InputGo = new GameObject("Input");
            numberInput.PlusGo = new GameObject("Plus");
            foreach (var child in new[] { numberInput.MinusGo, numberInput.InputGo, numberInput.PlusGo })
                child.transform.SetParent(root.transform);
            return root;
        }
    }
}
