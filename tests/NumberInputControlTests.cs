/*
 * Checks the plug-in through the editor's static container. It covers the registration of the
 * control, its factory, its skin suite and its catalog info, and the hierarchy the factory builds.
 * It also checks how Mount fails, that inspector properties pass through to NumberInput, and that
 * the text colour follows Interactable. The last checks are which inspector entries are hidden and
 * that each part gets its own skin states. xUnit makes a new instance for every test, so the
 * constructor rebuilds the container each time, and a test that replaces it leaves the next one
 * unaffected.
 */
using Autofac;
using Autofac.Core.Registration;
using Common;
using Common._3dpControl;
using OwnBuilt.UI;
using UICommon._3dpControl;
using UnityEngine;
using Xunit;

namespace NumberInputControl.Tests;

// One class: the container is static, so tests that swap it must not run beside others.
public class NumberInputControlTests
{
    public NumberInputControlTests() => DependencyInjection.Load(typeof(NumberInputControl).Assembly);

    /// <summary>
    /// The factory is keyed by the control's class name as a string, while the skin suite is keyed
    /// by the control's Type.
    /// </summary>
    private static IControlFactory Factory => DependencyInjection.Container.ResolveKeyed<IControlFactory>("NumberInputControl");

    private static NumberInputControl Create() => (NumberInputControl)Factory.Create();

    [Fact]
    public void LoadRegistersEachPartAndItsCatalogInfo()
    {
        var container = DependencyInjection.Container;
        Assert.IsType<NumberInputControl>(container.ResolveKeyed<IControl>("NumberInputControl"));
        Assert.IsType<NumberInputControlFactory>(Factory);
        Assert.IsType<NumberInputSkinSuite>(container.ResolveKeyed<SkinSuiteBase>(typeof(NumberInputControl)));
        var info = container.ResolveKeyed<IControlInfo>("NumberInputControlInfo");
        Assert.Equal(("NumberInputControl", "数值输入", "数值输入控件", "ImageControl"),
            (info.Type, info.ControlName, info.Tooltip, info.ThumbnailTexture.name));
    }

    [Fact]
    public void CreateBuildsTheHierarchyAndMountsEachPart()
    {
        var control = Create();
        var numberInput = control.GetComponent<NumberInput>();
        // Each child holds the component its own part factory mounted, and the control's fields
        // point at those same instances.
        Assert.Same(control.BtnPlus, numberInput.PlusGo.GetComponent<UnityButton.UnityButton>());
        Assert.Same(control.BtnMinus, numberInput.MinusGo.GetComponent<UnityButton.UnityButton>());
        Assert.Same(control.Input, numberInput.InputGo.GetComponent<UnityInputField.UnityInputField>());
        Assert.All(new[] { numberInput.PlusGo, numberInput.MinusGo, numberInput.InputGo },
            child => Assert.Same(control.transform, child.transform.parent));
    }

    [Fact]
    public void MountFailsWithoutRootOrButtonFactoryBeforeAnyChildIsMounted()
    {
        var factory = Factory;
        // A null root fails first, before the container is touched.
        Assert.Throws<ArgumentNullException>(() => factory.Mount(null));

        // An empty container makes the lookup of the button factory fail.
        DependencyInjection.Container = new ContainerBuilder().Build();
        var numberInput = new NumberInputCreator().Create().GetComponent<NumberInput>();
        Assert.Throws<ComponentNotRegisteredException>(() => factory.Mount(numberInput.gameObject));
        // No button reached the plus child, which shows that the lookup fails before any child is
        // mounted.
        Assert.Null(numberInput.PlusGo.GetComponent<UnityButton.UnityButton>());
    }

    [Fact]
    public void InspectorPropertiesReadAndWriteThroughNumberInput()
    {
        var control = Create();
        var values = new Dictionary<string, object>
        {
            ["Style"] = Style.Compact, ["ValueType"] = OwnBuilt.UI.ValueType.Float, ["Interactable"] = false,
            ["MinValue"] = 1f, ["MaxValue"] = 2f, ["StepValue"] = 3f, ["CurrentValue"] = 4f,
            ["LooseMinusSize"] = 5f, ["LoosePlusSize"] = 6f, ["CompactMinusAndPlusSize"] = 7f
        };
        // Every value is written through the control and then read back from both the control and
        // the NumberInput component, so each property must reach the component.
        foreach (var (name, value) in values)
            typeof(NumberInputControl).GetProperty(name).SetValue(control, value);
        foreach (var (name, value) in values)
        {
            // The values are all distinct, so crossed wiring fails: if MinValue wrote to MaxValue,
            // MaxValue would read 1 instead of 2.
            Assert.Equal(value, typeof(NumberInput).GetProperty(name).GetValue(control.GetComponent<NumberInput>()));
            Assert.Equal(value, typeof(NumberInputControl).GetProperty(name).GetValue(control));
        }
    }

    [Fact]
    public void TextColourFollowsInteractableAndColourEdits()
    {
        var control = Create();
        var block = control.InputTextColorBlock;
        // Turning Interactable off switches the text to DisableColor.
        control.Interactable = false;
        Assert.Equal(block.DisableColor, control.Input.Text.color);
        // Editing DisableColor while disabled must recolour the text again, through the block's
        // change event.
        block.DisableColor = new Color(1, 0, 0, 1);
        Assert.Equal(block.DisableColor, control.Input.Text.color);
        control.Interactable = true;
        Assert.Equal(block.NormalColor, control.Input.Text.color);
    }

    [Fact]
    public void AwakeAndStartHideInspectorEntries()
    {
        var control = Create();
        // Awake alone hides the two colour entries of the control, while the children's entries
        // appear only after Start.
        Assert.Equal(new[] { "InputTextColorBlock/HightLightColor", "InputTextColorBlock/PressColor" }, control.HiddenProperties);
        control.gameObject.SendMessage("Start");
        Assert.All(new[] { control.BtnPlus, control.BtnMinus }, button => Assert.Equal(new[] { "ControlSelectable/Interactable" }, button.HiddenProperties));
        // The field's two entries come first, then those of its text.
        Assert.Equal(new[] { "Content", "ContentType", "text", "color" }, control.Input.HiddenProperties.Concat(control.Input.Text.HiddenProperties));
        Assert.True(control.Input.Placeholder.IsInternalControl);

        var withoutPlaceholder = Create();
        withoutPlaceholder.Input.Placeholder = null;
        // With no placeholder, Start must not throw, and that is the whole check.
        withoutPlaceholder.gameObject.SendMessage("Start");
    }

    [Fact]
    public void SkinGivesEachButtonAndTheFieldTheirOwnStates()
    {
        var control = Create();
        var suite = (NumberInputSkinSuite)DependencyInjection.Container.ResolveKeyed<SkinSuiteBase>(typeof(NumberInputControl));
        var states = typeof(NumberInputSkinDefine).GetProperties();
        // Each property is marked with its index in the red channel, so a state copied to the
        // wrong part or slot shows as a wrong number; for example, the minus button's Normal must
        // read 4.
        for (var i = 0; i < states.Length; i++)
            states[i].SetValue(suite.NumberInputSkinDefine, new Color(i, 0, 0, 1));
        suite.Apply(control.gameObject);
        // In the define's order: Add, Dec, Input, each Normal, Highlight, Pressed, Disable.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => new Color(i, 0, 0, 1)),
            new[] { control.BtnPlus.Skin, control.BtnMinus.Skin, control.Input.Skin }
                .SelectMany(skin => new[] { skin.Normal, skin.Highlight, skin.Pressed, skin.Disable }));
    }
}
