using BayatGames.SaveGamePro.Serialization;
using UnityEngine;

namespace BayatGames.SaveGamePro
{
	/// <summary>
	/// Savable handles the save and load calls to save or load the behaviour.
	/// </summary>
	public interface ISavable
	{

		/// <summary>
		/// The Write part that happens when saving.
		/// </summary>
		/// <param name="writer">Writer.</param>
		void OnWrite( ISaveGameWriter writer );

		/// <summary>
		/// The Read part that happens when reading the save storage.
		/// </summary>
		/// <param name="reader">Reader.</param>
		void OnRead( ISaveGameReader reader );

	}
}
