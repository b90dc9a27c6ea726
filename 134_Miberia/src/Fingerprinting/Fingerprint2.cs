using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;

#nullable disable
using Zenletia.Common.Serialization;
using Miberia.Common.Contracts.Fingerprint;

namespace Fingerprinting
{
    /// <summary> Application fingerprint. </summary>
    /// <version>20.5.7.0</version>
    public partial class Fingerprint2 : IFingerprint
    {
        private static Fingerprint2 empty;

        /// <summary> Instance of class. </summary>
        /// <value> The shared empty <see cref="Fingerprint2"/> instance. </value>
        public static Fingerprint2 Empty
        {
            get { return empty ?? (empty = new Fingerprint2() { profiles = new List<FingerprintProfile>() { EmptyProfile } }); }
        }

        /// <summary> EmptyProfile. </summary>
        /// <value> EmptyProfile. </value>
        public static FingerprintProfile EmptyProfile
        {
            get { return emptyProfile ?? (emptyProfile = new FingerprintProfile(Messages.Strings.Text1(), new List<Tuple<string, double>>())); }
        }

        /// <summary> The profiles. </summary>
        /// <value> The profiles. </value>
        public List<FingerprintProfile> ProfileList { get { return profiles; } }

        // IFingerprint.Profiles property
        System.Collections.Generic.IEnumerable<IFingerprintProfile> Miberia.Common.Contracts.Fingerprint.IFingerprint.Profiles { get { return profiles; } }

        // <inheritdoc />
        public override string ToString()
        {
            return $"{Messages.Strings.Text2()}{this.TotalSize}{Messages.Strings.Text3()}{this.NProfiles}{Messages.Strings.Text4()}";
        }

        /// <summary> Appends the specified profile. </summary>
        /// <param name="profile">The profile.</param>
        public void AddProfile(FingerprintProfile profile)
        {
            profiles.Add(profile);
        }

        /// <summary> Class constructor </summary>
        public Fingerprint2()
        {
            profiles = new List<FingerprintProfile>();
        }
        public void SerializeToFile(string path)
        {
            using (var profileCatalog = new TypeCatalog(typeof(FingerprintDelegate), typeof(FingerprintProfile.FingerprintProfileSerializer)))
            using (var compositionContainer = new CompositionContainer(profileCatalog))
            {
                Serializer serializer = new Serializer(compositionContainer);

                FileStream fs = null;
                try
                {
                    fs = File.Open(path, FileMode.Create);

                    var context = serializer.CreateContext(fs, default, true);

                    serializer.Serialize(this, context, null, null);
                }
                catch (IOException)
                {
                    throw;
                }
                finally
                {
                    if (fs != null) fs.Close();
                }
            }
        }

        /// <summary> Serializes the fingerprint object as an array of bytes </summary>
        /// <returns> A array of bytes containing the serialization of this object</returns>
        public byte[] SerializeToBytes()
        {
            using (var profileCatalog = new TypeCatalog(typeof(FingerprintDelegate), typeof(FingerprintProfile.FingerprintProfileSerializer)))
            using (var compositionContainer = new CompositionContainer(profileCatalog))
            {
                Serializer serializer = new Serializer(compositionContainer);

                using (MemoryStream ms = new MemoryStream())
                {
                    var context = serializer.CreateContext(ms, default, true);

                    serializer.Serialize(this, context, null, null);

                    return ms.ToArray();
                }
            }
        }

        /// <summary> Reads the fingerprint from a file </summary>
        /// <param name="path">The path to the file containing the fingerprint </param>
        /// <returns>Fingerprint contained in that file</returns>
        public static Fingerprint2 LoadFromFile(string path)
        {
            using (var profileCatalog = new TypeCatalog(typeof(FingerprintDelegate), typeof(FingerprintProfile.FingerprintProfileSerializer)))
            using (var compositionContainer = new CompositionContainer(profileCatalog))
            {
                Serializer serializer = new Serializer(compositionContainer);

                FileStream fs = null;
                Fingerprint2 result = null;
                try
                {
                    fs = File.OpenRead(path);

                    var context = serializer.CreateContext(fs, default, false);

                    result = (Fingerprint2)serializer.Deserialize(context, null, null);
                }
                catch (IOException)
                {
                    throw;
                }
                catch (SerializerException e) when (e.Message.Equals(Messages.Strings.Text5()))
                {
                    result = Empty;
                }
                finally
                {
                    if (fs != null) fs.Close();
                }

                return result;
            }
        }

        /// <summary> Reads the fingerprint from an stream </summary>
        /// <param name="stream">The stream containing the fingerprint </param>
        /// <returns>Fingerprint contained in that stream</returns>
        public static Fingerprint2 Load(Stream stream)
        {
            using (var profileCatalog = new TypeCatalog(typeof(FingerprintDelegate), typeof(FingerprintProfile.FingerprintProfileSerializer)))
            using (var compositionContainer = new CompositionContainer(profileCatalog))
            {
                Serializer serializer = new Serializer(compositionContainer);

                Fingerprint2 result = null;
                try
                {
                    var context = serializer.CreateContext(stream, default, false);

                    result = (Fingerprint2)serializer.Deserialize(context, null, null);
                }
                catch (IOException)
                {
                    throw;
                }
                catch (SerializerException e) when (e.Message.Equals(Messages.Strings.Text5()))
                {
                    result = Empty;
                }
                finally
                {
                    if (stream != null) stream.Close();
                }

                return result;
            }
        }

        /// <summary> Deserializes a fingerprint from a string </summary>
        /// <param name="serializedFingerprint"> Serialized string </param>
        /// <returns> An instance of the fingerprint represented by the string </returns>
        public static Fingerprint2 FromBase64(string serializedFingerprint)
        {
            return Load(new MemoryStream(Convert.FromBase64String(serializedFingerprint)));
        }

        /// <summary> Total size in bytes. </summary>
        /// <value> Total size in bytes. </value>
        public long TotalSize => (long)profiles.Sum((profile) => profile.GetTotalSize());

        /// <summary> Number profiles. </summary>
        /// <value> Number profiles. </value>
        public int NProfiles => profiles?.Count ?? 0;

        #region Serialization
        [Export(typeof(ISerializerDelegate))]
        public class FingerprintDelegate : SerializerDelegate<Fingerprint2>
        {
            public override long Key => 636955964036926951L;

            protected override Fingerprint2 CreateObject(SerializerContext ctx)
            {
                return new Fingerprint2();
            }

            protected override void Serialize(Fingerprint2 obj, SerializerContext ctx)
            {
                ctx.Write(obj.ProfileList, (profile, context) =>
                {
                    context.Write(profile);
                });
            }

            protected override void Deserialize(Fingerprint2 obj, SerializerContext ctx)
            {
                obj.profiles = ctx.ReadCollection(
                    (cnt) => new List<FingerprintProfile>(),
                    (index, col, context) =>
                    {
                        col.Add((FingerprintProfile)context.Read());
                    });
            }
        }
        #endregion
    }
}
#nullable restore
