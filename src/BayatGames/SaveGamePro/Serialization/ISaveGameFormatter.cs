/*
 * Contract for writing values to a stream and reading them back, either as new objects or into
 * existing ones, under given settings.
 */
using System;
using System.IO;
using UnityEngine;

namespace BayatGames.SaveGamePro.Serialization {
	public interface ISaveGameFormatter {

		void Serialize( Stream output, object value, SaveGameSettings settings );

		object Deserialize( Stream input, System.Type type, SaveGameSettings settings );

		void DeserializeInto( Stream input, object value, SaveGameSettings settings );

		bool IsTypeSupported( System.Type type );

	}

}
