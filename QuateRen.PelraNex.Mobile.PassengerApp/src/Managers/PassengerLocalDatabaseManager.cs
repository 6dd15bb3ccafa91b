/*
 * Holds one shared PassengerDatabase for the process, created on the first read of
 * PassengerLocalDatabase and returned on every later read.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.Models;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
	public class PassengerLocalDatabaseManager
	{
		static PassengerDatabase passengerLocalDatabase;

		/// <summary>
		/// Manager for the local database.
		/// </summary>
		public static PassengerDatabase PassengerLocalDatabase
		{
			get
			{
				if (passengerLocalDatabase == null)
				{
					// The database file is PassengerDatabase.db3 in the LocalApplicationData
					// folder.
					passengerLocalDatabase = new PassengerDatabase(Path.Combine(
				                                     Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				                                     "PassengerDatabase.db3"));
				}
				return passengerLocalDatabase;
			}
		}
	}
}
