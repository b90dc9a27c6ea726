/*
 * Key material for encryption and verification: the AES key and the serialized RSA public key.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces.Cryptography;

public interface IPublicKeySuite
{
    byte[] AesKey { get; set; }
    string SerializedRsaPublicKey { get; set; }
}
