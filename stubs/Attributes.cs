// Stand-in for the Unity engine's inspector/component attributes and for NaughtyAttributes' attributes, written from how the game's scripts use them.
// They only record their arguments; each name lives in one namespace so files importing both resolve without ambiguity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's own PropertyAttribute is declared for fields only and once per field; this stub,
    /// like every attribute in this file, allows any target and any number of uses, so placements
    /// Unity rejects still compile here.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    /// <summary>
    /// Unity's inspector keeps a field marked this way between min and max; this stub only stores
    /// the bounds.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace NaughtyAttributes
{
    public enum InfoBoxType { Normal, Warning, Error }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public string Name { get; private set; }
        public BoxGroupAttribute(string name = "") { Name = name; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string[] Conditions { get; private set; }
        public ShowIfAttribute(params string[] conditions) { Conditions = conditions; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public string[] Conditions { get; private set; }
        public HideIfAttribute(params string[] conditions) { Conditions = conditions; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LabelAttribute : Attribute
    {
        public string Label { get; private set; }
        public LabelAttribute(string label) { Label = label; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ReorderableListAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class MinMaxSliderAttribute : Attribute
    {
        public float MinValue { get; private set; }
        public float MaxValue { get; private set; }
        public MinMaxSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowAssetPreviewAttribute : Attribute
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public ShowAssetPreviewAttribute(int width = 64, int height = 64) { Width = width; Height = height; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Text { get; private set; }
        public InfoBoxType Type { get; private set; }
        public InfoBoxAttribute(string text, InfoBoxType type = InfoBoxType.Normal) { Text = text; Type = type; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public string CallbackName { get; private set; }
        public OnValueChangedAttribute(string callbackName) { CallbackName = callbackName; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class DropdownAttribute : Attribute
    {
        public string ValuesName { get; private set; }
        public DropdownAttribute(string valuesName) { ValuesName = valuesName; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TagAttribute : Attribute { }
}
