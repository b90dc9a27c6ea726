/*
 * Crypto operations that need no private key: AES encryption and decryption of bytes or serialized
 * objects, signature checks on data or licenses, and random seed creation.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces.Cryptography;

using System.Threading.Tasks;
using LicenseModel;

public interface IPublicCryptoService
{
    byte[] EncryptObjectWithAes<T>(T data);

    byte[] EncryptWithAes(byte[] plainBytes);

    Task<T> DecryptObjectWithAes<T>(byte[] encryptedBytes);

    Task<byte[]> DecryptWithAes(byte[] encryptedBytes);

    bool VerifyData(byte[] data, byte[] signature);
    
    bool VerifyLicense(License license, byte[] signature, bool useUtcForSerialization = true);

    string CreateRandomSeed();
}
