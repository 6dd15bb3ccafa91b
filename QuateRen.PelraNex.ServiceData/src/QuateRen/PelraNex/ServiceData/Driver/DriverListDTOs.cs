using System.Data.Common;


namespace QuateRen.PelraNex.ServiceData.Driver
{
}
