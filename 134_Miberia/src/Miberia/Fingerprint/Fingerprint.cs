/*
 * Holds a list of Profiles and persists it with the Zenletia serializer, which gets its delegates
 * from a MEF TypeCatalog built anew in each method. FingerprintSerializerDelegate writes only the
 * profile list and hands each Profile to the context, so ProfileSerializerDelegate must sit in
 * every catalog too. A shared InvalidFingerprint holding just NullProfile is returned when the
 * stream's mark does not match, and the comparator and validator test for it by reference.
 * Deserialize decodes Base64 and goes through DeserializeFromStream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.Contracts.Fingerprint;

namespace Miberia.Fingerprint;

public class Fingerprint : IFingerprint
{
    /// <summary>
    /// Exported as ISerializerDelegate so the CompositionContainer built from the TypeCatalog below
    /// can supply it to Serializer.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    public class FingerprintSerializerDelegate : SerializerDelegate<Fingerprint>
    {
        public override long Key => 636955964036926951L;

        /// <summary>
        /// Returns an empty instance whose profile list Deserialize then replaces.
        /// </summary>
        protected override Fingerprint CreateObject(SerializerContext ctx)
        {
            return new Fingerprint();
        }

        protected override void Serialize(Fingerprint fingerprint, SerializerContext ctx)
        {
            // Items go through the context's generic Write rather than the raw Writer, which is
            // why Profile's delegate must be registered alongside this one.
            ctx.Write(
                fingerprint.Profiles,
                (Profile item, SerializerContext ctx2) => ctx2.Write(item)
            );
        }

        protected override void Deserialize(Fingerprint node, SerializerContext ctx)
        {
            // Builds a fresh list in place of the field's initial empty one; each item read is
            // cast to Profile, so any other object type in the stream throws InvalidCastException.
            node.profiles = ctx.ReadCollection(
                n => new List<Profile>(),
                (i, set, ctx2) =>
                    set.Add((Profile)ctx2.Read())
            );
        }
    }


    private static Profile? nullProfile;
    private static Fingerprint? invalidFingerprint;
    /// <summary>
    /// Created on first use and cached; callers compare against it with ==, which is reference
    /// equality here, so it must stay this one object.
    /// </summary>
    public static Fingerprint InvalidFingerprint
    {
        get
        {
            Fingerprint? result = invalidFingerprint;
            if (result == null)
            {
                result = new Fingerprint()
                {
                    profiles = new List<Profile>() { NullProfile },
                };
                invalidFingerprint = result;
            }
            return result;
        }
    }

    public static Profile NullProfile
    {
        get
        {
            // Built from no files, so its total size is 0 and every bucket is zero.
            return nullProfile ??= new Profile("Null", new List<Tuple<string, double>>());
        }
    }

    public List<Profile> Profiles => profiles;
    /// <summary>
    /// The sum of profile sizes is truncated by the cast: sizes 1.5 and 2.7 give 4.
    /// </summary>
    public long TotalSize => (long)profiles.Sum(p => p.GetTotalSize());
    public int NProfiles => profiles?.Count ?? 0;

    /// <summary>
    /// Exposes the same list through the interface as IFingerprintProfile items.
    /// </summary>
    IEnumerable<IFingerprintProfile> IFingerprint.Profiles => profiles;

    private List<Profile> profiles = [];

    public Fingerprint()
    {}

    public override string ToString()
    {
        return $"Fingerprint(size={TotalSize},projects={NProfiles})";
    }

    /// <summary>
    /// No duplicate check, so adding one profile twice makes it count twice in TotalSize and in
    /// comparisons.
    /// </summary>
    public void AddProfile(Profile profile)
    {
        profiles.Add(profile);
    }

    public void SerializeToFile(string filename)
    {
        // The catalog and container are disposed when the method returns, so a new pair is needed
        // on every call.
        using var catalog = new TypeCatalog([typeof(FingerprintSerializerDelegate), typeof(Profile.ProfileSerializerDelegate)]);
        using var container = new CompositionContainer(catalog);
        var serializer = new Serializer(container);
        FileStream? serializedFile = null;
        try
        {
            // FileMode.Create overwrites any existing file at this path.
            serializedFile = File.Open(filename, FileMode.Create);
            var context = serializer.CreateContext(serializedFile);
            serializer.Serialize(this, context);
            return;
        }
        catch (IOException)
        {
            throw;
        }
        finally
        {
            if (serializedFile != null)
            {
                serializedFile.Close();
            }
        }
    }

    public byte[] SerializeToBytes()
    {
        using var catalog = new TypeCatalog([typeof(FingerprintSerializerDelegate), typeof(Profile.ProfileSerializerDelegate)]);
        using var container = new CompositionContainer(catalog);
        var serializer = new Serializer(container);
        using var ms = new MemoryStream();
        SerializerContext context = serializer.CreateContext(ms);
        serializer.Serialize(this, context);
        // ToArray copies the whole buffer regardless of the stream's current position.
        return ms.ToArray();

    }

    public static Fingerprint? DeserializeFromFile(string filename)
    {
        using var catalog = new TypeCatalog([typeof(FingerprintSerializerDelegate), typeof(Profile.ProfileSerializerDelegate)]);
        using var container = new CompositionContainer(catalog);
        var serializer = new Serializer(container);
        FileStream? openedFile = null;
        Fingerprint? result = null;
        try
        {
            openedFile = File.OpenRead(filename);
            SerializerContext context = serializer.CreateContext(openedFile, default, false);
            result = (Fingerprint)serializer.Deserialize(context);
            return result;
        }
        catch (IOException)
        {
            throw;
        }
        catch (Zenletia.Common.Serialization.SerializerException e) when (e.Message.Equals("Mark mismatch"))
        {
            // Only a SerializerException whose message is exactly "Mark mismatch" maps to
            // InvalidFingerprint; other serializer errors propagate.
            result = InvalidFingerprint;
        }
        finally
        {
            if (openedFile != null)
            {
                openedFile.Close();
            }
        }

        // Reached only after the mark-mismatch catch.
        return result;
    }

    /// <summary>
    /// Closes the caller's stream on every path, including success and rethrown errors.
    /// </summary>
    public static Fingerprint? DeserializeFromStream(Stream stream)
    {
        using var catalog = new TypeCatalog([typeof(FingerprintSerializerDelegate), typeof(Profile.ProfileSerializerDelegate)]);
        using var container = new CompositionContainer(catalog);
        var serializer = new Serializer(container);
        Fingerprint? result = null;
        try
        {
            SerializerContext context = serializer.CreateContext(stream, default, false);
            result = (Fingerprint)serializer.Deserialize(context);
            return result;
        }
        catch (IOException)
        {
            throw;
        }
        catch (Zenletia.Common.Serialization.SerializerException e) when (e.Message.Equals("Mark mismatch"))
        {
            result = InvalidFingerprint;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }

        return result;
    }

    public static Fingerprint? Deserialize(string fingerprint)
    {
        // Invalid Base64 makes Convert.FromBase64String throw FormatException before any stream
        // exists.
        return DeserializeFromStream(new MemoryStream(Convert.FromBase64String(fingerprint)));
    }
}
