using QuateRen.PelraNex.Mobile.Common.Interfaces;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    /// <summary>
    /// A megadott végrehajtandó tevékenység T visszatérési típusú lekérésének hívására szolgál
    /// </summary>
    public delegate Task<T> ExecutingActionDelegate<T>(params object[] parameters) where T : IPollFactoryResult;
}
