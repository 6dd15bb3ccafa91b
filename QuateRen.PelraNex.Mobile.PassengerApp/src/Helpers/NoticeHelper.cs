/*
 * INoticeHelper implementation whose FlashVibrateSound writes a line to the console and returns an
 * already-completed task.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using Microsoft.Maui.Storage;
using System;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Helpers
{
    public class NoticeHelper:INoticeHelper
    {
        public async Task FlashVibrateSound()
        {
            Console.WriteLine("Playing Notice Sound");
            await Task.CompletedTask;
        }
    }
}
