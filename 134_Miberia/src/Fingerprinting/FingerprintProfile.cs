/*
 * Builds a 256-bin histogram from named, sized entries by hashing each name to one byte and
 * summing sizes per bin, then stores the bins as ushort values that share one scale factor.
 * ComputeSimilarity scales both profiles' bins back to sizes, keeps the per-bin differences above
 * a threshold, and turns their sum, taken relative to the other profile's total size, into a score
 * through a curve. The nested serializer writes and reads the fields in one fixed order, and its
 * CreateObject uses the private constructor so Deserialize can fill the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.Contracts.Fingerprint;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Fingerprinting
{
    public class FingerprintProfile : IFingerprintProfile
    {
        private const int BinCount = 256;

        private ushort[] bins;
        private string name;
        private long entryCount;
        private double totalSize;
        private double scale;

        private FingerprintProfile()
        {
            bins = new ushort[BinCount];
        }

        public FingerprintProfile(String name, IEnumerable<Tuple<String, Double>> entries)
        {
            bins = new ushort[BinCount];
            this.name = name;

            double[] values = Accumulate(entries);
            // The scale maps the largest bin to 65535; for example, a maximum of 131070 gives a
            // scale of 2, so that bin is stored as 65535.
            scale = values.Max() / (double)ushort.MaxValue;

            // With no entries, or with no positive bin sum, the scale is not positive, so this
            // returns before dividing and every bin stays zero.
            if(scale <= 0)
            {
                return;
            }

            for(int index = 0; index < BinCount; index++)
            {
                // Convert.ToUInt16 rounds to the nearest value and throws OverflowException when
                // the quotient falls outside the ushort range.
                bins[index] = Convert.ToUInt16(values[index] / scale);
            }
        }

        public string Name
        {
            get { return name; }
        }

        [ExcludeFromCodeCoverage]
        public long EntryCount
        {
            get { return entryCount; }
        }

        public double GetTotalSize()
        {
            return totalSize;
        }

        [ExcludeFromCodeCoverage]
        public double[] GetBinValues()
        {
            return bins.Select(BinValue).ToArray();
        }

        public ScoreVector ComputeSimilarity(FingerprintProfile other)
        {
            ScoreVector score = default(ScoreVector);
            // Zip pairs the bins index by index and stops at the shorter array, whose length can
            // come from a deserialized profile.
            Tuple<ushort, ushort>[] pairs = bins
                .Zip(other.bins, (ushort mine, ushort theirs) => new Tuple<ushort, ushort>(mine, theirs)).ToArray();

            score.Components = pairs.Select(
                pair => Math.Abs((pair.Item2 * other.scale) - (pair.Item1 * scale))).ToArray();

            // Only differences larger than this profile's scale divided by 1.8 count toward the
            // sum.
            double[] significant = score.Components.Where(difference => difference > scale / 1.8).ToArray();
            score.Min = significant.Sum();
            score.Max = score.Min / other.totalSize;
            // The curve is 0 when Max is 0 and approaches 1 as Max grows, so identical bins give a
            // Total of 1 and larger differences push it toward 0.
            double curve = (2.0 / (1 + Math.Pow(1.5, -5.5 * score.Max))) - 1;
            score.Total = (1.0 - curve);

            return score;
        }

        private byte RotateXor(byte accumulated, byte next)
        {
            // This rotates the accumulated byte right by three bits and then XORs in the next
            // byte.
            return (byte)((byte)((accumulated >> 3) | (accumulated << 5)) ^ next);
        }

        private byte HashName(string text)
        {
            // Each char is folded to a byte by XORing its high byte into its low byte; Aggregate
            // has no seed, so an empty name throws InvalidOperationException.
            return text
                .Select(character => (byte)(character ^ (character >> 8)))
                .Aggregate(RotateXor);
        }

        private double[] Accumulate(IEnumerable<Tuple<String, Double>> entries)
        {
            double[] values = new double[BinCount];
            foreach(Tuple<String, Double> entry in entries)
            {
                entryCount++;
                // The byte hash indexes the 256-slot array directly, so it can never be out of
                // range.
                values[HashName(entry.Item1)] += entry.Item2;
                totalSize += entry.Item2;
            }
            return values;
        }

        private double BinValue(ushort bin)
        {
            return bin * scale;
        }

        [Export(typeof(ISerializerDelegate))]
        public class FingerprintProfileSerializer : SerializerDelegate<FingerprintProfile>
        {
            public override long Key
            {
                get { return 636955964137027974L; }
            }

            protected override FingerprintProfile CreateObject(SerializerContext context)
            {
                return new FingerprintProfile();
            }

            protected override void Serialize(FingerprintProfile profile, SerializerContext context)
            {
                context.Writer.Write(profile.name);
                context.Writer.Write(profile.entryCount);
                context.Writer.Write(profile.scale);
                context.Writer.Write(profile.totalSize);
                context.Write<ushort>(profile.bins, (value, writeContext) => writeContext.Writer.Write(value));
            }

            protected override void Deserialize(FingerprintProfile profile, SerializerContext context)
            {
                profile.name = context.Reader.ReadString();
                profile.entryCount = context.Reader.ReadInt64();
                profile.scale = context.Reader.ReadDouble();
                profile.totalSize = context.Reader.ReadDouble();
                // Fields are read in the same order Serialize writes them.
                profile.bins = context.ReadArray<ushort>(readContext => readContext.Reader.ReadUInt16());
            }
        }
    }
}
