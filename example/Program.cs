// The editor's part: loads the plug-in, lists it, creates a control, edits it and applies its skin.
using Autofac;
using Common;
using Common._3dpControl;
using NumberInputControl;
using UICommon._3dpControl;
using UnityEngine;

// Builds the shared static container from the [Register] classes of the editor and of this
// plug-in, and every resolve below depends on it running first.
DependencyInjection.Load(typeof(NumberInputControlInfo).Assembly);
var container = DependencyInjection.Container;

var info = container.ResolveKeyed<IControlInfo>(nameof(NumberInputControlInfo));
Console.WriteLine($"Catalog: {info.ControlName} ({info.Tooltip}), type {info.Type}, thumbnail {info.ThumbnailTexture.name}");

// The catalog entry's Type string is also the factory's key, so the two lookups chain.
var factory = container.ResolveKeyed<IControlFactory>(info.Type);
var control = (NumberInputControl.NumberInputControl)factory.Create();
// Start is sent by hand because AddComponent runs only Awake, and the children's hidden entries
// appear only after it.
control.gameObject.SendMessage("Start");
foreach (var part in new Control[] { control, control.BtnPlus, control.BtnMinus, control.Input, control.Input.Text, control.Input.Placeholder })
    Console.WriteLine($"{part.GetType().Name} on {part.gameObject.name}, internal {part.IsInternalControl}, hides: {string.Join(", ", part.HiddenProperties)}");

(control.MinValue, control.MaxValue, control.StepValue, control.CurrentValue) = (-5, 5, 0.5f, 2.5f);
Console.WriteLine($"Min {control.MinValue}, max {control.MaxValue}, step {control.StepValue}, current {control.CurrentValue}");

control.Interactable = false;
Console.WriteLine($"Interactable off: text {control.Input.Text.color}");
control.Interactable = true;
Console.WriteLine($"Interactable on: text {control.Input.Text.color}");
// Changing a colour in the block raises its change event, so the text updates without touching
// Interactable.
control.InputTextColorBlock.NormalColor = new Color(1, 0, 0, 1);
Console.WriteLine($"NormalColor set to red: text {control.Input.Text.color}");

var suite = (NumberInputSkinSuite)container.ResolveKeyed<SkinSuiteBase>(typeof(NumberInputControl.NumberInputControl));
var states = typeof(NumberInputSkinDefine).GetProperties();
for (var i = 0; i < states.Length; i++)
    states[i].SetValue(suite.NumberInputSkinDefine, new Color(0, 0, (i + 1) / 12f, 1)); // AddNormal 1/12 ... InputDisable 12/12
// Apply gives the plus button, the minus button and the field each its own four states from the
// define.
suite.Apply(control.gameObject);
foreach (var (name, skin) in new[] { ("plus", control.BtnPlus.Skin), ("minus", control.BtnMinus.Skin), ("field", control.Input.Skin) })
    Console.WriteLine($"Skin of {name}: {skin.Normal} {skin.Highlight} {skin.Pressed} {skin.Disable}");

try
{
    // A null root is rejected with ArgumentNullException before anything is mounted.
    factory.Mount(null);
}
catch (ArgumentNullException e)
{
    Console.WriteLine($"Mount(null): {e.Message}");
}
