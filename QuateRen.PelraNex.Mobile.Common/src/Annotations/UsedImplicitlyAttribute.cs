/*
 * Marks code reached without a visible reference; TargetFlags says whether the mark covers the
 * target itself, its members, or both (WithMembers = 1 | 2 = 3).
 */
namespace QuateRen.PelraNex.Mobile.Common.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = Default,
        Members = 2,
        WithMembers = Itself | Members
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags) => TargetFlags = targetFlags;

        public ImplicitUseTargetFlags TargetFlags { get; }
    }
}
