namespace QuateRen.PelraNex.CodeBackBone
{
    /// <summary>Names the translation key that captions an enum or one of its values.</summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public class CaptionAttribute : Attribute
    {
        public CaptionAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }

    /// <summary>Marks an enum whose captions are generated from its name (and, when set, per value).</summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class GenerateCaptionAttribute : Attribute
    {
        public bool CaptionPerEnumValue { get; set; }
    }

    /// <summary>Marks an enum to be offered as a JavaScript source.</summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumJavaScriptSourceAttribute : Attribute
    {
        public EnumJavaScriptSourceAttribute()
        {
        }

        public EnumJavaScriptSourceAttribute(bool generate)
        {
            Generate = generate;
        }

        public bool Generate { get; }
    }
}
