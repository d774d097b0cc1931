using System;
using System.Text;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.IO;

namespace MeldeVik
{
	public static class GINetworkCommunications
	{
		/// <summary>
		/// Encrypts Unicode text and returns Base64. The key is the 16 bytes of the first GUID
		/// followed by the 16 bytes of the second, and the IV is the third GUID, so all three must
		/// match in Method2 to decrypt. Each string must parse as a GUID or the constructor throws.
		/// </summary>
		public static string Method1( string clearText, string strParam1, string strParam2, string strParam3 )
		{
			byte[  ] m_clearBytes = Encoding.Unicode.GetBytes( clearText );
			byte[  ] Key = new byte[32];
			byte[  ] IV = new byte[16];

			for(  int i = 0; i < Key.Length;i++ )
			{
				Key[i] = 0;
			}

			for(  int i = 0; i < IV.Length;i++ )
			{
				IV[i] = 0;
			}

			System.Guid Param1 = new System.Guid( strParam1 );
			byte[  ] Param1TempArray = Param1.ToByteArray(  );
			System.Guid Param2 = new System.Guid( strParam2 );
			byte[  ] Param2TempArray = Param2.ToByteArray(  );
			
			for(  int i = 0; i < Param1TempArray.Length;i++ )
			{
				Key[i] = Param1TempArray[i];
			}

			// Guid.ToByteArray always returns 16 bytes, so this fills key bytes 16 to 31 exactly.
			for(  int i = 0; i < Param1TempArray.Length;i++ )
			{
				Key[ i + 16 ] = Param2TempArray[i];
			}
    
			System.Guid Param3 = new System.Guid( strParam3 );
			byte[  ] Param3TempArray = Param3.ToByteArray(  );
			for(  int i = 0; i < Param1TempArray.Length;i++ )
			{
				IV[i] = Param3TempArray[i];
			}

			// Text becomes UTF-16 before encryption, so Method2 must decode with Encoding.Unicode
			// as well.
			return Convert.ToBase64String( Method1( m_clearBytes, Key, IV ) );
		}


		/// <summary>
		/// Closing the CryptoStream flushes the final padded block; reading the MemoryStream before
		/// Close would lose it.
		/// </summary>
		static byte[  ] Method1( byte[  ] clearData, byte[  ] Key, byte[  ] IV )
		{
			// Create a MemoryStream that is going to accept the encrypted bytes
			MemoryStream ms = new MemoryStream(  );

			// Create a symmetric algorithm.
			Rijndael alg = Rijndael.Create(  );

			// Now set the key and the IV for the algorithm
			alg.Key = Key;
			alg.IV = IV;

			// Create a CryptoStream through which we are going to be processing our data.
			// CryptoStreamMode.Write means that we are going to be writing data to the stream 
			// and the output will be written in the MemoryStream we have provided.
			 
			CryptoStream cs = new CryptoStream( ms, alg.CreateEncryptor(), CryptoStreamMode.Write );

			// Start the crypting process.
			cs.Write( clearData, 0, clearData.Length );

			// Finish the crypting process.
			cs.Close(  );

			// Now get the crypted data from the MemoryStream.
			return ms.ToArray(  );
		} 

		/// <summary>
		/// Reverses Method1 with the same three GUIDs in the same order. Input must be valid
		/// Base64; a wrong key or IV normally fails on padding when the stream closes.
		/// </summary>
		public static string Method2( string cipherText, string strParam1, string strParam2, string strParam3 )
		{
			byte[  ] clearBytes = Convert.FromBase64String( cipherText );

			byte[  ] Key = new byte[32];
			byte[  ] IV = new byte[16];
			for(  int i = 0; i < Key.Length;i++ )
			{
				Key[i] = 0;
			}

			for(  int i = 0; i < IV.Length;i++ )
			{
				IV[i] = 0;
			}

			System.Guid Param1 = new System.Guid( strParam1 );
			byte[  ] Param1TempArray = Param1.ToByteArray(  );
			System.Guid Param2 = new System.Guid( strParam2 );
			byte[  ] Param2TempArray = Param2.ToByteArray(  );
			

			for(  int i = 0; i < Param1TempArray.Length;i++ )
			{
				Key[i] = Param1TempArray[i];
			}

			for(  int i = 0; i < Param1TempArray.Length;i++ )
			{
				Key[ i + 16 ] = Param2TempArray[i];
			}

			System.Guid Param3 = new System.Guid( strParam3 );
			byte[  ] Param3TempArray = Param3.ToByteArray(  );
			for(  int i = 0; i < Param3TempArray.Length;i++ )
			{
				IV[i] = Param3TempArray[i];
			}

			byte[  ] orgBytes = Method2( clearBytes, Key, IV );			
			return Encoding.Unicode.GetString( orgBytes );    
		
		}

		static byte[  ] Method2( byte[  ] cipherData, byte[  ] Key, byte[  ] IV )
		{
			// Create a new MemoryStream that we are going to use to decrypt the bytes.
			MemoryStream ms = new MemoryStream(  );

			// Create a symmetric algorithm. 
			Rijndael alg = Rijndael.Create(  );

			// Now set the key and the IV.
			// The same IV must be used for encryption and decryption operations.
			alg.KeySize = 256;
			
			alg.Key = Key;
			alg.IV = IV;
			// Now create the CryptoStream through that we are going to decrypt the bytes.
			// CryptoStreamMode.Write means that we are going to write the decrypted bytes into the 
			// MemoryStream we have provided.
			CryptoStream cs = new CryptoStream( ms, alg.CreateDecryptor(), CryptoStreamMode.Write );
    
			// Do decryption.
			cs.Write( cipherData, 0, cipherData.Length );

			// Stop decryption.
			cs.Close(  );

			// Return the decrypted byte array.
			return ms.ToArray(  );
		}
	}
}
