/*
 * Turns a GameObject that carries an OwnBuilt NumberInput (plus button, minus button and input
 * field) into a registered editor control. The factory builds or receives the root, adds
 * NumberInputControl (whose OnAwake finds the NumberInput component), then mounts a button control
 * on PlusGo and MinusGo and an input-field control on InputGo. The control's inspector properties
 * read and write straight through to NumberInput. The info class describes the control for the
 * catalog, and the skin suite applies separate skins to the three child objects.
 */
using Autofac;
using Common;
using Common._3dpControl;
using Inspector.UI;
using OwnBuilt.UI;
using System;
using System.ComponentModel;
using Tomato.Exceptions;
using UICommon._3dpControl;
using UICommon.Serialize;
using UnityButton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityInputField;
using ValueType = OwnBuilt.UI.ValueType;

namespace NumberInputControl
{
    [DefaultValueClass]
    [Register(typeof(IControl), NumberInputControlInfo.Key)]
    public class NumberInputControl : Control
    {
        /// <summary>
        /// Assigned by NumberInputControlFactory.Mount from NumberInput.PlusGo, so it stays null
        /// until the control has been mounted.
        /// </summary>
        public UnityButton.UnityButton BtnPlus;

        public UnityButton.UnityButton BtnMinus;

        /// <summary>
        /// Mounted on NumberInput.InputGo; its Text colour is driven by UpdateInputTextColor, not
        /// by the inspector.
        /// </summary>
        public UnityInputField.UnityInputField Input;

        /// <summary>
        /// Found on the same GameObject in OnAwake; every property below dereferences it, so they
        /// throw if it is used before then or the component is absent.
        /// </summary>
        internal OwnBuilt.UI.NumberInput NumberInput;

        [InspectorLabel("样式")]
        public Style Style
        {
            get => NumberInput.Style;
            set => NumberInput.Style = value;
        }

        [InspectorLabel("值类型")]
        public ValueType ValueType
        {
            get => NumberInput.ValueType;
            set => NumberInput.ValueType = value;
        }

        [InspectorLabel("可否交互")]
        [DefaultValue(true)]
        public bool Interactable
        {
            get => NumberInput.Interactable;
            // The text colour depends on Interactable, so it is recomputed on every change.
            set
            {
                NumberInput.Interactable = value;
                UpdateInputTextColor();
            }
        }

        [InspectorLabel("最小值")]
        public float MinValue
        {
            get => NumberInput.MinValue;
            set => NumberInput.MinValue = value;
        }

        [InspectorLabel("最大值")]
        [DefaultValue(10)]
        public float MaxValue
        {
            get => NumberInput.MaxValue;
            set => NumberInput.MaxValue = value;
        }

        [InspectorLabel("步长")]
        [DefaultValue(1)]
        public float StepValue
        {
            get => NumberInput.StepValue;
            set => NumberInput.StepValue = value;
        }

        [InspectorLabel("当前值")]
        public float CurrentValue
        {
            get => NumberInput.CurrentValue;
            set => NumberInput.CurrentValue = value;
        }

        [InspectorLabel("减按钮尺寸")]
        [DefaultValue(30f)]
        public float LooseMinusSize
        {
            get => NumberInput.LooseMinusSize;
            set => NumberInput.LooseMinusSize = value;
        }

        [InspectorLabel("加按钮尺寸")]
        [DefaultValue(30f)]
        public float LoosePlusSize
        {
            get => NumberInput.LoosePlusSize;
            set => NumberInput.LoosePlusSize = value;
        }

        [InspectorLabel("加/减按钮尺寸")]
        [DefaultValue(30f)]
        public float CompactMinusAndPlusSize
        {
            get => NumberInput.CompactMinusAndPlusSize;
            set => NumberInput.CompactMinusAndPlusSize = value;
        }

        /// <summary>
        /// Only NormalColor and DisableColor affect the text; the other two entries are hidden from
        /// the inspector in OnAwake.
        /// </summary>
        [InspectorLabel("输入框文本颜色")]
        public ColorBlock InputTextColorBlock { get; set; } = new ColorBlock
        {
            NormalColor = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1.0f),
            HightLightColor = new Color(64 / 255f, 158 / 255f, 255 / 255f, 1.0f),
            PressColor = new Color(102 / 255f, 102 / 255f, 102 / 255f, 1.0f),
            DisableColor = new Color(198 / 255f, 198 / 255f, 198 / 255f, 1.0f)
        };

        protected override void OnAwake()
        {
            base.OnAwake();
            // Mount reads NumberInput right after adding this component, so it relies on this
            // assignment having run by then.
            NumberInput = transform.GetComponent<OwnBuilt.UI.NumberInput>();
            HideInspectorProperty("InputTextColorBlock/HightLightColor");
            HideInspectorProperty("InputTextColorBlock/PressColor");
            // A change to any colour in the block reapplies the text colour through the
            // two-argument overload, which ignores its arguments.
            InputTextColorBlock.OnColorChangeEvent.AddListener(UpdateInputTextColor);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // These settings are hidden on the child controls because this control sets them
            // itself, such as the text colour and the input content.
            BtnPlus.HideInspectorProperty("ControlSelectable/Interactable");
            BtnMinus.HideInspectorProperty("ControlSelectable/Interactable");
            Input.HideInspectorProperty("Content");
            Input.HideInspectorProperty("ContentType");
            Input.Text.HideInspectorProperty("text");
            Input.Text.HideInspectorProperty("color");
            // A placeholder is optional; when present it is marked internal.
            if (Input.Placeholder != null)
                Input.Placeholder.IsInternalControl = true;
        }

        private void UpdateInputTextColor()
        {
            // An interactable control gets NormalColor (dark grey, 50/255 per channel by default);
            // a disabled one gets DisableColor (198/255 per channel by default).
            Input.Text.color = NumberInput.Interactable ? InputTextColorBlock.NormalColor : InputTextColorBlock.DisableColor;
        }

        /// <summary>
        /// Matches the signature of OnColorChangeEvent so it can be registered as a listener.
        /// </summary>
        private void UpdateInputTextColor(Color color, TranstionStaus status)
        {
            UpdateInputTextColor();
        }
    }

    [Register(typeof(IControlFactory), NumberInputControlInfo.Key)]
    public class NumberInputControlFactory : IControlFactory
    {
        public IControl Create()
        {
            // NumberInputCreator builds the GameObject hierarchy, and Mount then attaches all the
            // controls to it.
            return Mount(new NumberInputCreator().Create());
        }

        public IControl Mount(GameObject root)
        {
            // A null root fails before any component is added.
            if (root == null)
                throw new ArgumentNullException(nameof(root));

            var control = root.AddComponentAndInitialize<NumberInputControl>();
            // The button factory is looked up in the container by the key "UnityButton"; a null
            // result throws NotFoundComponentException.
            var btnFactory = DependencyInjection.Container.ResolveKeyed<IControlFactory>("UnityButton");
            if (btnFactory == null)
                throw new NotFoundComponentException(nameof(btnFactory));

            // The same factory mounts both buttons; the cast throws if it returns a control of
            // another type.
            control.BtnPlus = (UnityButton.UnityButton)btnFactory.Mount(control.NumberInput.PlusGo);
            control.BtnMinus = (UnityButton.UnityButton)btnFactory.Mount(control.NumberInput.MinusGo);

            // Resolved by the key "UnityInputField", with the same null check and cast as the
            // button factory.
            var inputFactory = DependencyInjection.Container.ResolveKeyed<IControlFactory>("UnityInputField");
            if (inputFactory == null)
                throw new NotFoundComponentException(nameof(inputFactory));

            control.Input = (UnityInputField.UnityInputField)inputFactory.Mount(control.NumberInput.InputGo);

            return control;
        }
    }

    [ControlCatalog(Type = ControlCatalogAttribute.CatalogType.Voxel,
            controlType = ControlCatalogAttribute.ControlType.Row)]
    [Register(typeof(IControlInfo), nameof(NumberInputControlInfo))]
    public class NumberInputControlInfo : IControlInfo
    {
        /// <summary>
        /// Key is the string "NumberInputControl"; the Register attributes on the control and its
        /// factory both use it, so the two are registered under the same key.
        /// </summary>
        public const string Key = nameof(NumberInputControl);
        public string Type => Key;

        public Texture2D ThumbnailTexture => ResourceLoader.GetThumbnail("ImageControl");

        public string Tooltip => "数值输入控件";

        public string ControlName => "数值输入";
    }

    [Register(typeof(SkinSuiteBase), typeof(NumberInputControl))]
    public class NumberInputSkinSuite : SkinSuiteBase
    {
        /// <summary>
        /// Passed on unchanged to every child skin suite built in OnApply.
        /// </summary>
        public override string DefaultIdentifier { get; set; } = "8f184e58-d021-4610-8fde-f047533b1a65";

        public NumberInputSkinDefine NumberInputSkinDefine { get; set; } = new NumberInputSkinDefine();

        protected override void OnApply(GameObject target)
        {
            // The target must carry a NumberInputControl whose NumberInput is set, because all
            // three child GameObjects are reached through it.
            var control = target.GetComponent<NumberInputControl>();
            var btnSkinDefine = new ButtonSkinDefine();
            var btnSkin = new UnityButtonSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = btnSkinDefine
            };


            // 加按钮
            btnSkinDefine.Disable = NumberInputSkinDefine.AddDisable;
            btnSkinDefine.Highlight = NumberInputSkinDefine.AddHighlight;
            btnSkinDefine.Pressed = NumberInputSkinDefine.AddPressed;
            btnSkinDefine.Normal = NumberInputSkinDefine.AddNormal;
            // RegisterAsSkin is given the btnSkin instance; that same instance, with its define
            // refilled with the Dec states, is registered again for MinusGo below.
            RegisterAsSkin(control.NumberInput.PlusGo, btnSkin);

            // 减按钮
            btnSkinDefine.Disable = NumberInputSkinDefine.DecDisable;
            btnSkinDefine.Highlight = NumberInputSkinDefine.DecHighlight;
            btnSkinDefine.Pressed = NumberInputSkinDefine.DecPressed;
            btnSkinDefine.Normal = NumberInputSkinDefine.DecNormal;
            RegisterAsSkin(control.NumberInput.MinusGo, btnSkin);

            // The input field gets its own define and suite, built from the four Input* states and
            // using the same identifier.
            var inputSkinDefine = new InputFieldSkinDefine
            {
                Highlight = NumberInputSkinDefine.InputHighlight,
                Pressed = NumberInputSkinDefine.InputPressed,
                Disable = NumberInputSkinDefine.InputDisable,
                Normal = NumberInputSkinDefine.InputNormal
            };
            var inputSkin = new UnityInputFieldSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                InputFieldSkinDefine = inputSkinDefine
            };
            RegisterAsSkin(control.NumberInput.InputGo, inputSkin);
        }
    }
}
