/*
 * Uploads a local file to a named bucket, optionally public, and reports through a success
 * delegate.
 */
using UnityEngine;

public interface IOGGoogleStorage {

	void Init();

	void PostFileToServer(string filePath, string contentType, string URLEncodedFilePath, string bucketName, bool isPublic, OGGoogleStorage.OnSuccessDelegate onSuccessDelegate);
}
