/*
 * Server request carrying a whole save game as one string.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.Scripting;
using TrollsModel;

public class UploadSaveGameRequest : ServerRequest {
	public string SaveGame;
	public UploadSaveGameRequest () {}
}
