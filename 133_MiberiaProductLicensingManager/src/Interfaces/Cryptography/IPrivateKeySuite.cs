/*
 * Extends the public key suite with the serialized RSA private key.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces.Cryptography;

public interface IPrivateKeySuite : IPublicKeySuite
{
    string SerializedRsaPrivateKey { get; set; }
}
