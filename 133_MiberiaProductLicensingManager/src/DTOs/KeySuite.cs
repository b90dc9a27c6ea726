/*
 * Carries an AES key and a serialized RSA key pair, so one object satisfies both the public and
 * private key-suite interfaces.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using Interfaces.Cryptography;

public class KeySuite : IPublicKeySuite, IPrivateKeySuite
{
    public byte[] AesKey { get; set; }
    public string SerializedRsaPublicKey { get; set; }
    public string SerializedRsaPrivateKey { get; set; }
}
