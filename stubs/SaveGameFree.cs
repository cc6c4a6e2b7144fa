// Stand-in for SaveGameFree: a JSON file under Application.persistentDataPath, AES-encrypted when Encode is set.
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree {

	public static class SaveGame {
		public static bool Encode;
		public static string EncodePassword;
		static readonly JsonSerializerOptions json = new () { IncludeFields = true };

		static string PathOf (string identifier) {
			return Path.Combine (Application.persistentDataPath, identifier);
		}

		static Aes Cipher () {
			Aes aes = Aes.Create ();
			aes.Key = SHA256.HashData (Encoding.UTF8.GetBytes (EncodePassword));
			return aes;
		}

		public static void Save<T> (string identifier, T value) {
			byte[] data = JsonSerializer.SerializeToUtf8Bytes (value, json);
			if (Encode) {
				using Aes aes = Cipher ();
				data = [.. aes.IV, .. aes.EncryptCbc (data, aes.IV)];
			}
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllBytes (PathOf (identifier), data);
		}

		public static T Load<T> (string identifier) {
			byte[] data = File.ReadAllBytes (PathOf (identifier));
			if (Encode) {
				using Aes aes = Cipher ();
				data = aes.DecryptCbc (data [16..], data [..16]);
			}
			return JsonSerializer.Deserialize<T> (data, json);
		}

		public static bool Exists (string identifier) {
			return File.Exists (PathOf (identifier));
		}
	}
}
