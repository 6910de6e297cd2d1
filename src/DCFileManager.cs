/*
 * Stores DCFileData records as DES-encrypted BinaryFormatter files under
 * Application.persistentDataPath and keeps loaded records in a static cache keyed by path,
 * prefixed with userID when one is set. Reads try the cache first, then the main .bytes file, then
 * its _backup, then a bundled TextAsset under Resources data/, and each successful load is cached.
 * Writes either encrypt straight to the main file or, in writeCacheFile, go through a _copy file
 * that is rotated into place while the old main file is kept as _backup. versionUpdate merges a
 * newer bundled file into the loaded one.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System;
using System.Xml.Serialization;
using System.Text;
using System.Collections;

public static class DCFileManager
{
		/// <summary>
		/// Maps the prefixed key to its DCFileData. Callers get the cached instances themselves, so
		/// their edits are what later saves write.
		/// </summary>
		private static Hashtable fileCache = new Hashtable ();
		/// <summary>
		/// Prefixed to every path for the cache key and the file name, so changing it switches to a
		/// separate set of files and cache entries. Example: userID "u1" and path "save" give key
		/// "u1save" and file persistentDataPath/u1save.bytes.
		/// </summary>
		public static string userID = string.Empty;
		#region save File
		/// <summary>
		/// Produces XML text through XmlSerializer, apart from the encrypted binary format used by
		/// the rest of this class.
		/// </summary>
		public static string Serialize<T>(T toSerialize)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			System.IO.StringWriter textWriter = new System.IO.StringWriter();
			xmlSerializer.Serialize(textWriter, toSerialize);
			return textWriter.ToString();
		}
		#endregion save File
		#region public
		public static DCFileData readFile (string path)//indicate DCFileManager
		{
				return getFileData (path);
		}

		/// <summary>
		/// Adds the record only when the key is absent; an existing entry stays in place and the
		/// new data is ignored.
		/// </summary>
		public static void InsertFileDataToCache (string path, DCFileData data)
		{
			string target ;
			
			if (!string.IsNullOrEmpty(userID))
			{
				target = userID + path;
			}
			else
			{
				target = path;
			}
			
			if (!fileCache.ContainsKey (target))
			{
					fileCache[target] = data;		
			}
			else
			{
			}
		}
		
		/// <summary>
		/// Write sequence: encrypt to _copy, delete the old _backup, rename the current main file
		/// to _backup, then rename _copy to main. Each file step swallows its own errors, so on a
		/// first save with no main file, _copy is still moved into place. Nothing happens if the
		/// key is not cached.
		/// </summary>
		public static void writeCacheFile (string path)
		{
			string target;

			if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
			{
				target = userID + path;
			}
			else
			{
				target = path;
			}

			if (fileCache.ContainsKey (target))
			{
				(fileCache[target] as DCFileData).writeTime = System.DateTime.Now;
				EncryptAndSerialize<DCFileData>(Application.persistentDataPath + "/" + target + "_copy.bytes", fileCache[target] as DCFileData);
				
				try{ System.IO.File.Delete(Application.persistentDataPath + "/" + target + "_backup.bytes"); } catch {}
				
				try{ System.IO.File.Move(Application.persistentDataPath + "/" + target + ".bytes", Application.persistentDataPath + "/" + target + "_backup.bytes"); } catch {}
				
				try{ System.IO.File.Move(Application.persistentDataPath + "/" + target + "_copy.bytes", Application.persistentDataPath + "/" + target + ".bytes"); } catch {}
			}		
			
			
		}

		/// <summary>
		/// Overwrites the main file directly, with no copy or backup step; uncached keys are
		/// skipped.
		/// </summary>
		public static void saveDataFile (string path)
		{
			string target;

			if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
			{
				target = userID + path;
			}
			else
			{
				target = path;
			}

			if (fileCache.ContainsKey (target)) {
					(fileCache [target] as DCFileData).writeTime = System.DateTime.Now;
					EncryptAndSerialize<DCFileData> (Application.persistentDataPath + "/" + target + ".bytes", fileCache [target] as DCFileData);
			}				
			

		}


		/// <summary>
		/// Uses path as the full file name, with no userID prefix, no persistent folder and no
		/// cache.
		/// </summary>
		public static void writeDCFileData (string path, DCFileData jbfd)
		{	
				jbfd.writeTime = System.DateTime.Now;
				EncryptAndSerialize<DCFileData> (path, jbfd);
		}

		/// <summary>
		/// Writes the main file and then stores jbfd in the cache, replacing any earlier entry,
		/// unlike InsertFileDataToCache.
		/// </summary>
		public static void writeFileData (string path, DCFileData jbfd)
		{
				string target = string.IsNullOrEmpty(userID) ? path : userID + path;
				jbfd.writeTime = System.DateTime.Now;
				EncryptAndSerialize<DCFileData> (Application.persistentDataPath + "/" + target + ".bytes", jbfd);
				fileCache [target] = jbfd;
		}

		public static DCFileData readDCFileData (string path)
		{
				return DecryptAndDeserialize<DCFileData> (path);
		}
		
		public static object readOriginalFileBody (string path)
		{
			
				DCFileData _file = getOriginalFileData (path);
			
				if(_file != null )
				{
					return _file.FileBody; 
				}
				else
				{
					return null;
				}

		}
	
		/// <summary>
		/// Loads only the bundled TextAsset and ignores saved files, but still caches the result
		/// under the prefixed key, replacing what was there. The Resources path uses the unprefixed
		/// path. Any exception or a missing asset gives null.
		/// </summary>
		public static DCFileData getOriginalFileData (string path)
		{
			DCFileData file;
			
			string target;
			
			if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
			{
				target = userID + path;
			}
			else
			{
				target = path;
			}
			
			try
			{
				Debug.Log("load original data/" + path);
				file = DecryptAndDeserializeFromTextAsset<DCFileData> ("data/" + path);
			}
			catch
			{
				return null;
			}
				
			if (file == null)
				return null;	
	
			file.readTime = System.DateTime.Now;	
			fileCache [target] = file;
			
			return file;					
		}
		
		/// <summary>
		/// A cached record is returned as it is. Otherwise each source is tried in turn, moving on
		/// only when the previous one throws. A missing file throws from File.Open, while a missing
		/// TextAsset returns null and ends the chain with null.
		/// </summary>
		public static DCFileData getFileData (string path)
		{			
				DCFileData file;
				
				string target;
				
				if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
				{
					target = userID + path;
				}
				else
				{
					target = path;
				}
				
				if (fileCache.ContainsKey (target)) {
						file = fileCache [target] as DCFileData;
						
				} else {
					try
					{
						file = DecryptAndDeserialize<DCFileData> (Application.persistentDataPath + "/" + target + ".bytes");
					}
					catch
					{
						try
						{
							file = DecryptAndDeserialize<DCFileData> (Application.persistentDataPath + "/" + target + "_backup.bytes");
						}
						catch
						{
							try
							{
								file = DecryptAndDeserializeFromTextAsset<DCFileData> ("data/" + path);
							}
							catch
							{
								return null;
							}
						}
					}
						
					if (file == null)
						return null;	

					file.readTime = System.DateTime.Now;	
					fileCache [target] = file;
				}
				return file;
		}
		
		/**
			get object on backup file 
		**/
		public static DCFileData getFileDataFromBackup (string path)
		{	
				// Reads only the _backup file and puts it in the cache, so later getFileData calls
				// return the backup contents.
				DCFileData file;
				
				string target;
				
				if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
				{
					target = userID + path;
				}
				else
				{
					target = path;
				}
				try
				{
					file = DecryptAndDeserialize<DCFileData> (Application.persistentDataPath + "/" + target + "_backup.bytes");
				}
				catch
				{
					return null;
				}
				
				if (file == null)
					return null;
				
				file.readTime = System.DateTime.Now;
				fileCache [target] = file;
			
				return file;	
		}
		
		public static object readFileBody (string path)
		{
				DCFileData file = getFileData (path);
				if (file != null)
						return file.FileBody;
				else
						return null;
		}
		
		/**
			안전하게 도큐먼트에 저장된 데이터를 읽어옴
				1. 도큐먼트에서 읽어옴
				2. 도큐먼트에 문제가 있으면 백업 파일에서 읽어옴
				3. 백업 파일에 문제가 있으면 에러 처리
		**/
		public static T readFileBodyT<T> (string path) where T : class
		{
				T fileBody;
				DCFileData file = getFileData (path);
				if (file != null)
				{
						try
						{
								fileBody = file.FileBody as T;
								return fileBody;
						}
						catch
						{
								file = getFileDataFromBackup (path);
								if (file != null)
								{
										try
										{
												fileBody = file.FileBody as T;
												return fileBody;
										}
										catch
										{
												return null;
										}
								}						
						}
				}
				
				return null;
						
		}
		
		/**
			backup file에서 fileBody로만 읽기
		**/
		public static object readFileBodyFromBackup (string path)
		{
				DCFileData file = getFileDataFromBackup (path);
				if (file != null)
						return file.FileBody;
				else
						return null;
		}

		/// <summary>
		/// Reads path as a full file name through readDCFileData, bypassing the cache and the
		/// userID prefix.
		/// </summary>
		public static object readDCFileBody (string path)
		{

				DCFileData file = readDCFileData (path);
		
				if (file != null)
						return file.FileBody;
				else
						return null;
		}

		#endregion public

		#region private
		/// <summary>
		/// Stamps writeTime, then returns the cached record encrypted and serialized in memory, in
		/// the same byte format as the saved files. An uncached key or any failure gives null.
		/// </summary>
		public static byte[] ObjectToByteArray (string path)
		{
				string target;

				if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
				{
					target = userID + path;
				}
				else
				{
					target = path;
				}
				
				try
				{
					if (fileCache.ContainsKey (target)) 
					{	
						(fileCache [target] as DCFileData).writeTime = System.DateTime.Now;
					
					
						DESCryptoServiceProvider des = new DESCryptoServiceProvider ();
					
						using (var output = new MemoryStream ())
						{
							using (var cryptoStream = new CryptoStream (output, des.CreateEncryptor (Encoding.ASCII.GetBytes ("DES_KEY_"), Encoding.ASCII.GetBytes ("DES_IV__")), CryptoStreamMode.Write)) 
							{
								var bFormatter = new BinaryFormatter ();
								bFormatter.Serialize (cryptoStream, fileCache [target] as DCFileData);
								// FlushFinalBlock writes the last padded block, so the array is
								// complete before the streams close.
								cryptoStream.FlushFinalBlock ();
								return output.ToArray();
							}
						}
					}
				}
				catch
				{}
				
				return null;
		}

		public static DCFileData GetDCFileData (string path)
		{
				string target;

				if (!string.IsNullOrEmpty(userID)) //in case user logged in social, 20131212
				{
					target = userID + path;
				}
				else
				{
					target = path;
				}
				
				// Looks only in the cache; a missing key gives null from the Hashtable indexer.
				return fileCache [target] as DCFileData;
		}

		#region binary convert function

		/// <summary>
		/// Expects Base64 text of plain, unencrypted BinaryFormatter bytes.
		/// </summary>
		public static T StringToObject<T> (string str)
		{
				byte[] b = Convert.FromBase64String (str);
				using (MemoryStream stream = new MemoryStream (b)) {
						BinaryFormatter bf = new BinaryFormatter ();
						return (T)bf.Deserialize (stream);
				}
		}

		public static T ByteArrayToObject<T> (byte[] str)
		{
				
				using (MemoryStream stream = new MemoryStream (str)) {
						BinaryFormatter bf = new BinaryFormatter ();
						return (T)bf.Deserialize (stream);
				}
		}
		
		public static byte[] ToByteArray<T>(T data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				BinaryFormatter bFormatter = new BinaryFormatter();
				bFormatter.Serialize(output, data);
				return output.ToArray();
			}
		}

		public static void FromString(byte[] input)
		{
			var des = new DESCryptoServiceProvider();
			using (Stream stream = new MemoryStream(input))
			{
				
				using (var cryptoStream = new CryptoStream(stream, des.CreateDecryptor(Encoding.UTF8.GetBytes("DES_KEY_"),
					                                                                      Encoding.UTF8.GetBytes("DES_IV__")), CryptoStreamMode.Read))
				{
					var bFormatter = new BinaryFormatter();
					bFormatter.Deserialize(cryptoStream);
				}
			}
		}

		#endregion binary convert function

		/// <summary>
		/// Merges only when the bundled TextAsset has a strictly higher version than the loaded
		/// record. System.Version compares part by part, so 1.2.0 beats 1.1.9. If getFileData
		/// itself fell back to the bundled asset, the versions are equal and nothing merges. The
		/// merge changes the cached instance, which reaches disk only on a later save.
		/// </summary>
		public static void versionUpdate (string path)
		{
				DCFileData file = null;
				DCFileData newFile = null;

				file = getFileData (path);				
				newFile = DecryptAndDeserializeFromTextAsset<DCFileData> ("data/" + path);

				if (file == null || newFile == null)
						return;

				if (file.version >= newFile.version)
						return;
		
				file.versionControl (newFile);
		}

		#endregion private

		#region crypt Serialize

		public static void EncryptAndSerialize<T> (string filename, T obj)
		{
				var des = new DESCryptoServiceProvider ();
				// FileMode.Create creates or truncates the file, and disposing the CryptoStream
				// flushes its final block before the file closes.
				using (var output = File.Open(filename, FileMode.Create))
				{
						using (var cryptoStream = new CryptoStream(output, des.CreateEncryptor (Encoding.ASCII.GetBytes("DES_KEY_"),
											                                                      Encoding.ASCII.GetBytes("DES_IV__")), CryptoStreamMode.Write))
						{
								var bFormatter = new BinaryFormatter();
								bFormatter.Serialize(cryptoStream, obj);
						}
				}
		}

		public static T DecryptAndDeserialize<T> (string filename)
		{
				var des = new DESCryptoServiceProvider ();
				using (var input = File.Open(filename, FileMode.Open))
				{
						using (var cryptoStream = new CryptoStream(input, des.CreateDecryptor (Encoding.ASCII.GetBytes("DES_KEY_"),
											                                                 Encoding.ASCII.GetBytes("DES_IV__")), CryptoStreamMode.Read))
						{
								var bFormatter = new BinaryFormatter();
								return (T)bFormatter.Deserialize(cryptoStream);

						}
				}
		}

		public static T DecryptAndDeserializeFromTextAsset<T> (string filename)
		{
				var des = new DESCryptoServiceProvider ();
				// The Resources.Load path is relative to a Resources folder and has no extension.
				// A missing asset returns default(T), which is null for DCFileData, instead of
				// throwing.
				TextAsset textasset = (TextAsset)Resources.Load (filename, typeof(TextAsset));
				if (textasset == null)
						return default(T);
				using (Stream input = new MemoryStream(textasset.bytes))
				{
						using (var cryptoStream = new CryptoStream(input, des.CreateDecryptor (Encoding.UTF8.GetBytes("DES_KEY_"),
											                                                 Encoding.UTF8.GetBytes("DES_IV__")), CryptoStreamMode.Read))
						{
								var bFormatter = new BinaryFormatter();
								return (T)bFormatter.Deserialize(cryptoStream);
						}
				}	
		}

		#endregion crypt Serialize

}
