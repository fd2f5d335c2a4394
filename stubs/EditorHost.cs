// Stand-in for the UI editor that hosts the plug-in: the types it calls, and its button and input field.
using Autofac;
using Common;
using Common._3dpControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Common
{
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(Type type, object key) => (Type, Key) = (type, key);

        public Type Type { get; }

        public object Key { get; }
    }

    public static class DependencyInjection
    {
        public static IContainer Container { get; set; }

        // Registers every [Register] class of the editor and of the plug-in under its key.
        public static void Load(Assembly plugin)
        {
            var builder = new ContainerBuilder();
            foreach (var type in typeof(DependencyInjection).Assembly.GetTypes().Concat(plugin.GetTypes()))
                foreach (var register in type.GetCustomAttributes<RegisterAttribute>())
                    builder.RegisterType(type).Keyed(register.Key, register.Type);
            Container = builder.Build();
        }
    }

    public static class ResourceLoader
    {
        // The art is a blank placeholder.
        public static Texture2D GetThumbnail(string name) => new Texture2D { name = name };
    }
}

namespace Common._3dpControl
{
    public interface IControl { }

    public interface IControlFactory
    {
        IControl Create();
        IControl Mount(GameObject root);
    }

    public interface IControlInfo
    {
        string Type { get; }
        Texture2D ThumbnailTexture { get; }
        string Tooltip { get; }
        string ControlName { get; }
    }

    public class ControlCatalogAttribute : Attribute
    {
        public enum CatalogType { Voxel }

        public enum ControlType { Row }

        public CatalogType Type;

        public ControlType controlType;
    }

    public abstract class Control : MonoBehaviour, IControl
    {
        public List<string> HiddenProperties { get; } = new List<string>();

        public bool IsInternalControl { get; set; }

        public SkinDefine Skin { get; internal set; }

        public void HideInspectorProperty(string path) => HiddenProperties.Add(path);

        protected void Awake() => OnAwake();

        protected void Start() => OnStart();

        protected virtual void OnAwake() { }

        protected virtual void OnStart() { }
    }

    public static class GameObjectExtensions
    {
        public static T AddComponentAndInitialize<T>(this GameObject gameObject) where T : Control, new() =>
            gameObject.AddComponent<T>();
    }
}

namespace Inspector.UI
{
    public class InspectorLabelAttribute : Attribute
    {
        public InspectorLabelAttribute(string label) { }
    }

    public enum TranstionStaus { Normal, HightLight, Press, Disable }

    public class ColorBlock
    {
        private readonly Color[] colors = new Color[4];

        public UnityEvent<Color, TranstionStaus> OnColorChangeEvent { get; } = new UnityEvent<Color, TranstionStaus>();

        public Color NormalColor { get => colors[0]; set => Set(TranstionStaus.Normal, value); }

        public Color HightLightColor { get => colors[1]; set => Set(TranstionStaus.HightLight, value); }

        public Color PressColor { get => colors[2]; set => Set(TranstionStaus.Press, value); }

        public Color DisableColor { get => colors[3]; set => Set(TranstionStaus.Disable, value); }

        private void Set(TranstionStaus status, Color color)
        {
            colors[(int)status] = color;
            OnColorChangeEvent.Invoke(color, status);
        }
    }
}

namespace OwnBuilt.UI
{
    public enum Style { Loose, Compact }

    public enum ValueType { Int, Float }

    public class NumberInput : MonoBehaviour
    {
        public Style Style { get; set; }

        public ValueType ValueType { get; set; }

        public bool Interactable { get; set; } = true;

        public float MinValue { get; set; }

        public float MaxValue { get; set; }

        public float StepValue { get; set; }

        public float CurrentValue { get; set; }

        public float LooseMinusSize { get; set; }

        public float LoosePlusSize { get; set; }

        public float CompactMinusAndPlusSize { get; set; }

        public GameObject PlusGo { get; set; }

        public GameObject MinusGo { get; set; }

        public GameObject InputGo { get; set; }
    }
}

namespace Tomato.Exceptions
{
    public class NotFoundComponentException : Exception
    {
        public NotFoundComponentException(string name) : base(name) { }
    }
}

namespace UICommon._3dpControl
{
    public abstract class SkinSuiteBase
    {
        public virtual string DefaultIdentifier { get; set; }

        public void Apply(GameObject target) => OnApply(target);

        protected abstract void OnApply(GameObject target);

        // Applies the suite at once, so later edits of a shared suite do not reach that object.
        protected void RegisterAsSkin(GameObject target, SkinSuiteBase suite) => suite.Apply(target);
    }

    public class SkinDefine
    {
        public Color Normal { get; set; }

        public Color Highlight { get; set; }

        public Color Pressed { get; set; }

        public Color Disable { get; set; }

        internal SkinDefine Copy() => (SkinDefine)MemberwiseClone();
    }

    public class ButtonSkinDefine : SkinDefine { }

    public class InputFieldSkinDefine : SkinDefine { }
}

namespace UICommon.Serialize
{
    public class DefaultValueClassAttribute : Attribute { }
}

namespace UnityButton
{
    public class UnityButton : Control { }

    [Register(typeof(IControlFactory), "UnityButton")]
    public class UnityButtonFactory : IControlFactory
    {
        public IControl Create() => Mount(new GameObject("Button"));

        public IControl Mount(GameObject root) => root.AddComponentAndInitialize<UnityButton>();
    }

    public class UnityButtonSkinSuite : SkinSuiteBase
    {
        public ButtonSkinDefine ButtonSkinDefine { get; set; }

        protected override void OnApply(GameObject target) =>
            target.GetComponent<UnityButton>().Skin = ButtonSkinDefine.Copy();
    }
}

namespace UnityInputField
{
    public class UnityText : Control
    {
        public Color color { get => GetComponent<Text>().color; set => GetComponent<Text>().color = value; }
    }

    public class UnityInputField : Control
    {
        public UnityText Text { get; set; }

        public UnityText Placeholder { get; set; }
    }

    [Register(typeof(IControlFactory), "UnityInputField")]
    public class UnityInputFieldFactory : IControlFactory
    {
        public IControl Create() => Mount(new GameObject("InputField"));

        public IControl Mount(GameObject root)
        {
            var field = root.AddComponentAndInitialize<UnityInputField>();
            field.Text = MountText(root, "Text");
            field.Placeholder = MountText(root, "Placeholder");
            return field;
        }

        private static UnityText MountText(GameObject field, string name)
        {
            var text = new GameObject(name);
            text.transform.SetParent(field.transform);
            text.AddComponent<Text>();
            return text.AddComponentAndInitialize<UnityText>();
        }
    }

    public class UnityInputFieldSkinSuite : SkinSuiteBase
    {
        public InputFieldSkinDefine InputFieldSkinDefine { get; set; }

        protected override void OnApply(GameObject target) =>
            target.GetComponent<UnityInputField>().Skin = InputFieldSkinDefine.Copy();
    }
}
