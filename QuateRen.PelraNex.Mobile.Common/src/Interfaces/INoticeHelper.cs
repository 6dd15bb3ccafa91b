/*
 * Exposes one awaitable FlashVibrateSound method that returns a Task.
 */
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface INoticeHelper
    {
        Task FlashVibrateSound();
    }
}
