/*
 * Reduces (file name, size) pairs to a 256-bucket histogram: each name hashes to one byte and its
 * size is added to that bucket. Buckets are scaled so the largest becomes 65535, stored as ushort
 * with the scale factor, and CompareTo multiplies the factors back in to compare absolute sizes.
 * The nested delegate writes and reads fields in one fixed order, so its two methods must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.Contracts.Fingerprint;

namespace Miberia.Fingerprint;

public class Profile : IFingerprintProfile
{
    [Export(typeof(ISerializerDelegate))]
    public class ProfileSerializerDelegate : SerializerDelegate<Profile>
    {
        public override long Key => 636955964137027974L;

        protected override Profile CreateObject(SerializerContext ctx)
        {
            return new Profile();
        }

        protected override void Serialize(Profile profile, SerializerContext ctx)
        {
            // Write order must match the reads in Deserialize field for field.
            ctx.Writer.Write(profile.name);
            ctx.Writer.Write(profile.elements);
            ctx.Writer.Write(profile.compressionRatio);
            ctx.Writer.Write(profile.totalSize);
            ctx.Write(
                profile.compressedProfile,
                (ushort item, SerializerContext ctx2) => ctx2.Writer.Write(item)
            );
        }

        protected override void Deserialize(Profile profile, SerializerContext ctx)
        {
            profile.name = ctx.Reader.ReadString();
            profile.elements = ctx.Reader.ReadInt64();
            profile.compressionRatio = ctx.Reader.ReadDouble();
            profile.totalSize = ctx.Reader.ReadDouble();
            profile.compressedProfile = ctx.ReadArray(
                ctx2 => ctx2.Reader.ReadUInt16()
            );
        }
    }

    const int ProfileWidth = 256;
    const int ProfileHeight = ushort.MaxValue;
    const int Rotation = 3;

    string name;
    long elements;
    double totalSize;
    double compressionRatio;
    /// <summary>
    /// Both constructors leave 256 entries; deserialization replaces the array with the stored
    /// length.
    /// </summary>
    ushort[] compressedProfile = new ushort[ProfileWidth];

    private Profile()
    {
    }

    public Profile(string name, IEnumerable<System.Tuple<string, double>> tuples)
    {
        this.name = name;
        double[] largeProfile = GetLargeProfile(tuples);

        // Largest bucket 131070 gives ratio 2, so a 1000-byte bucket stores 500; with no files or
        // only zero sizes the ratio is 0 and every bucket stays 0.
        compressionRatio = largeProfile.Max() / ProfileHeight;
        if (compressionRatio > 0)
        {
            for (int i = 0; i < ProfileWidth; i++)
            {
                // Convert.ToUInt16 rounds to nearest, and no value exceeds 65535 because the
                // largest bucket maps to exactly that.
                compressedProfile[i] = System.Convert.ToUInt16(largeProfile[i] / compressionRatio);
            }
        }
    }

    public string Name => name;

    public double GetTotalSize()
    {
        return totalSize;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public double[] GetLargeMatrix()
    {
        // Returns approximate bucket sizes, off by up to half a ratio step from rounding.
        return compressedProfile.Select(x => x * compressionRatio).ToArray();
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public long FileCount => elements;
    
    public ComparisonResults CompareTo(Profile baseline)
    {
        var result = new ComparisonResults();

        // Zip stops at the shorter array if stored lengths differ.
        var dataPairs = compressedProfile.Zip(
            baseline.compressedProfile,
            (x, y) => new System.Tuple<ushort, ushort>(x, y)).ToArray();
        result.Deltas =
            (from tuple in dataPairs
             select Math.Abs(tuple.Item2 * baseline.compressionRatio - tuple.Item1 * compressionRatio))
                .ToArray();

        // Drops differences below this profile's ratio/1.8, roughly its rounding noise.
        var filteredDeltas = result.Deltas
            .Where(d => d > compressionRatio / 1.8)
            .ToArray();
        result.Sum = filteredDeltas.Sum();
        result.Distance = result.Sum / baseline.totalSize;

        // Distance 0 gives similarity 1; Distance 1 gives 1.5^−5.5≈0.107, e≈0.806, similarity
        // ≈0.19.
        var e = 2 / (1 + Math.Pow(1.5, -5.5 * result.Distance)) - 1;
        result.Similarity = 1.0 - e;

        return result;
    }
    
    private byte AggregateHash(byte accum, byte current)
    {
        // Rotates the accumulator right by 3 bits, then XORs in the next byte.
        return (byte)(((byte)(accum >> 3 | accum << 5)) ^ current);
    }
    
    private byte GetNameHash(string filename)
    {
        // Folds each char's high byte into its low byte; an empty name throws, since Aggregate
        // without a seed needs an element.
        var hashedName =
            from c in filename
            select (byte)((byte)c ^ (byte)((ushort)c >> 8));
        return hashedName.Aggregate((accum, current) => AggregateHash(accum, current));
    }
    
    private double[] GetLargeProfile(IEnumerable<System.Tuple<string, double>> tuples)
    {
        double[] results = new double[ProfileWidth];
        foreach (System.Tuple<string, double> fileTuple in tuples)
        {
            // Counts files and sums raw sizes before bucketing, so totalSize is exact.
            this.elements++;
            results[(int)GetNameHash(fileTuple.Item1)] += fileTuple.Item2;
            this.totalSize += fileTuple.Item2;
        }
        return results;
    }
}

/// <summary>
/// Thresholds for FingerprintValidator; defaults are 0.8 minimum similarity and zero tolerated
/// unmatched pairs.
/// </summary>
public class SimilitudFingerprintRestrictions(double minSimilarity, int unmatchedAcceptance)
{
    public SimilitudFingerprintRestrictions()
        : this(0.8, 0)
    { }

    public double MinSimilarity { get; } = minSimilarity;

    public int UnmatchedProfilesTolerance { get; } = unmatchedAcceptance;
}

/// <summary>
/// Per-comparison output of Profile.CompareTo: absolute bucket differences, their filtered sum,
/// that sum over baseline size, and the resulting similarity.
/// </summary>
public struct ComparisonResults
{
    public double[] Deltas;
    public double Sum;
    public double Distance;
    public double Similarity;
}
