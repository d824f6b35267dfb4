using System;
using System.Collections.Generic;
using UnityEngine;

namespace BayatGames.SaveGamePro.Serialization {
	public interface ISaveGameReader {

		/// <summary>
		/// Names of the properties available to read.
		/// </summary>
		IEnumerable<string> Properties {
			get;
		}

		T Read<T>();

		object Read( Type type );

		/// <summary>
		/// The ReadInto forms fill the given instance instead of returning a new one.
		/// </summary>
		void ReadInto<T>( T value );

		void ReadInto( object value );

		T ReadProperty<T>();

		object ReadProperty( Type type );
	
		void ReadIntoProperty<T>( T value );

		void ReadIntoProperty( object value );

		/// <summary>
		///  Read data from storage to type's savable members.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="type">Type.</param>
		void ReadSavableMembers( object obj, System.Type type );

	}

}
