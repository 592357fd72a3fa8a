/*
 * Accepts a TLS server certificate only when its public key, as hex text, equals the stored
 * PUB_KEY string, and rejects every other certificate.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

public class BypassCertificate : CertificateHandler {

	private static string PUB_KEY = "30818902818100C4A06B7B52F8D17DC1CCB47362C64AB799AAE19E245A7559E9CEEC7D8AA4DF07CB0B21FDFD763C63A313A668FE9D764ED913C51A676788DB62AF624F422C2F112C1316922AA5D37823CD9F43D1FC54513D14B29E36991F08A042C42EAAEEE5FE8E2CB10167174A359CEBF6FACC2C9CA933AD403137EE2C3F4CBED9460129C72B0203010001";
	 
	protected override bool ValidateCertificate(byte[] certificateData) {
		X509Certificate2 certificate = new X509Certificate2(certificateData);
		// Equals is an exact ordinal comparison, so PUB_KEY must match this hex text character for
		// character.
		string pk = certificate.GetPublicKeyString();
		
		if (pk.Equals(PUB_KEY)) {
			return true;
		}else{
		return false;
		}
			
	
	}
}
