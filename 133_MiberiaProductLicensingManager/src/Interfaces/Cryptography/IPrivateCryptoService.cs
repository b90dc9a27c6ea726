/*
 * Adds signing of raw bytes and of licenses to the public crypto operations.
 */
namespace Miberia.Product.Licensing.Manager.Interfaces.Cryptography;

using LicenseModel;

public interface IPrivateCryptoService : IPublicCryptoService
{
    byte[] Sign(byte[] message);
    
    byte[] SignLicense(License license, bool useUtcForSerialization);
}
