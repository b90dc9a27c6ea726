using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Refresh using constraints node.
    /// <para>Represents the following node structure:</para>
    /// OraRefreshUsingConstraints
    /// </summary>
    /// <seealso cref="OraRefreshElement" />
    public partial class OraRefreshUsingConstraints : OraRefreshElement
    {
        /// <summary>
        /// <para>Storage property for the Using keyword sequence.</para>
        /// <para>Represents an abstract storage property for the keyword construction pattern.</para>
        /// </summary>
        public readonly SqlKeyword Using;
        /// <summary>
        /// <para>Storage property for the EnforcedOrTrusted member of the OraEnforcedTrustedKeyword type.</para>
        /// <para>Represents an abstract storage property for the named, exclusive disambiguation construction pattern.</para>
        /// <para>Disambiguates an abstract construct into the given alternatives:
        ///  <see cref="OraEnforcedTrustedKeyword.Enforced"/>, <see cref="OraEnforcedTrustedKeyword.Trusted"/></para>
        /// </summary>
        public readonly OraEnforcedTrustedKeyword EnforcedOrTrusted;
        /// <summary>
        /// <para>Storage property for the Constraints keyword sequence.</para>
        /// <para>Represents an abstract storage property for the keyword construction pattern.</para>
        /// </summary>
        public readonly SqlKeyword Constraints;

        
        /// <summary>
        /// NodeName constant of OraRefreshUsingConstraints
        /// </summary>
        public const string NodeName = "RefreshUsingConstraints";
        
        /// <summary>
        /// Lazily created on first read of Factory and not guarded by a lock, so concurrent first
        /// reads may each create one.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer identity for this node type; streams written with it will not resolve if the
        /// value changes.
        /// </summary>
        private const long uniqueKey = 639276723778448345;

        /// <summary>
        /// Validates all three members before the base constructor runs; any null throws
        /// ArgumentNullException naming that member.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraRefreshUsingConstraints(SqlKeyword @using, OraEnforcedTrustedKeyword enforcedOrTrusted, SqlKeyword constraints)
             : this(MemberValidation(@using, enforcedOrTrusted, constraints) ? @using : default(SqlKeyword), enforcedOrTrusted, constraints, 0) 
        {
        }
        
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SqlKeyword @using, OraEnforcedTrustedKeyword enforcedOrTrusted, SqlKeyword constraints)
        {
            if (@using == null) throw new ArgumentNullException("Using", "OraRefreshUsingConstraints must not contain null members.");
            if (enforcedOrTrusted == null) throw new ArgumentNullException("EnforcedOrTrusted", "OraRefreshUsingConstraints must not contain null members.");
            if (constraints == null) throw new ArgumentNullException("Constraints", "OraRefreshUsingConstraints must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this non-validating overload apart from the validating one
        /// with the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshUsingConstraints(SqlKeyword @using, OraEnforcedTrustedKeyword enforcedOrTrusted, SqlKeyword constraints, int __filler)
            : base(0) 
        {
            
            Using = @using;
            EnforcedOrTrusted = enforcedOrTrusted;
            Constraints = constraints;
        }
        
        /// <summary>
        /// Validating overload that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraRefreshUsingConstraints(SqlKeyword @using, OraEnforcedTrustedKeyword enforcedOrTrusted, SqlKeyword constraints, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, enforcedOrTrusted, constraints) ? @using : default(SqlKeyword), enforcedOrTrusted, constraints)
        {
        }

        /// <summary>
        /// The false passed to the base marks a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshUsingConstraints(ref LocationInfo locationInfo, SqlKeyword @using, OraEnforcedTrustedKeyword enforcedOrTrusted, SqlKeyword constraints)
            : base(ref locationInfo, false) 
        {
            
            Using = @using;
            EnforcedOrTrusted = enforcedOrTrusted;
            Constraints = constraints;
        }
        
        [ExcludeFromCodeCoverage] protected OraRefreshUsingConstraints(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}
        
        /// <summary>
        /// Error node from raw text; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshUsingConstraints(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Error node with only a location; used by NodeFactory when parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshUsingConstraints(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage] protected OraRefreshUsingConstraints (PlainAtom node) 
            : base (node) { }

        /// <summary>
        /// Gets the node type.
        /// </summary>
        /// <value>The node type.</value>
        [ExcludeFromCodeCoverage] protected override int AstType
        {
            get
            {
                return OraConstants.RefreshUsingConstraints;
            }
        }
        
        /// <summary>
        /// Slot order is Using, EnforcedOrTrusted, Constraints, the order the keywords appear in;
        /// SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot( int index, ref Slot slot )
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Using);
            case 1:
                return slot.Fill(EnforcedOrTrusted);
            case 2:
                return slot.Fill(Constraints);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage] protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Gets a node factory that facilitates the parsing of source code into AST structures.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory<OraRefreshUsingConstraints, Builder> Factory
        {
            get
            {
                return OraRefreshUsingConstraints.factory ?? (OraRefreshUsingConstraints.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a structural copy of this node.</summary>
        [ExcludeFromCodeCoverage] public OraRefreshUsingConstraints Copy(OraEnforcedTrustedKeyword enforcedOrTrusted = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only EnforcedOrTrusted can be replaced; Using and Constraints are always carried
            // over, and a null argument keeps the current value.
            var node = OraEmit.Instance.CreateRefreshUsingConstraints(Using, enforcedOrTrusted == null ? EnforcedOrTrusted : enforcedOrTrusted, Constraints);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            
            // Every child, including the fixed keywords, goes through the replacer, so a rewrite
            // can change the Using and Constraints tokens even though Copy cannot.
            return OraEmit.Instance.CreateRefreshUsingConstraints(
                ctx.Apply(Using),
                ctx.Apply(EnforcedOrTrusted),
                ctx.Apply(Constraints));
        }
        
        [ExcludeFromCodeCoverage] private class NodeFactory : Factory<OraRefreshUsingConstraints, Builder>
        {
            protected override OraRefreshUsingConstraints CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshUsingConstraints(ref location);
            }
            
            protected override OraRefreshUsingConstraints CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshUsingConstraints(text);
            }

            public override Builder CreateBuilder(OraRefreshUsingConstraints node)
            {
                return new Builder(node);
            }
        }
          
        /// <summary>
        /// Defines the OraRefreshUsingConstraints serialization methods and contracts.
        /// </summary>
        [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] internal class Serializer : Compound.CompoundSerializer<OraRefreshUsingConstraints>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraRefreshUsingConstraints node, SerializerContext ctx)
            {
                
                ctx.Write(node.Using);
                ctx.Write(node.EnforcedOrTrusted);
                ctx.Write(node.Constraints);
            }
            
            protected override OraRefreshUsingConstraints CreateObject(SerializerContext ctx)
            {
                // The casts throw InvalidCastException if the stream holds a different type at
                // that position; this constructor skips the null checks.
                return new OraRefreshUsingConstraints(
                    
                    (SqlKeyword) ctx.Read(),
                    (OraEnforcedTrustedKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(), 0);
            }
        }
          
        /// <summary>
        /// Defines a mutable OraRefreshUsingConstraints node instance.
        /// </summary>
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraRefreshUsingConstraints>
        {

            /// <summary>
            /// The builder exposes only EnforcedOrTrusted; the Using and Constraints keywords are
            /// never set through it.
            /// </summary>
            OraEnforcedTrustedKeyword enforcedOrTrusted;

            
            public Builder(OraRefreshUsingConstraints origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    
                    this.enforcedOrTrusted = origin.EnforcedOrTrusted;
                }
            }

            /// <summary>Gets the node type of the node being built.</summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.RefreshUsingConstraints;
                }
            }

            
            /// <summary>
            /// Gets or sets <see cref="OraRefreshUsingConstraints.EnforcedOrTrusted" />.
            /// </summary>
            public OraEnforcedTrustedKeyword EnforcedOrTrusted
            {
                get
                {
                    return this.enforcedOrTrusted;
                }
                set
                {
                    // A null value is accepted only when there is an origin, where BuildImpl's
                    // Copy then treats null as keep the origin's value.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(OraRefreshUsingConstraints.EnforcedOrTrusted)} value can't be null.");

                    this.enforcedOrTrusted = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Builds a OraRefreshUsingConstraints node structure with updated content values if <see cref="CompoundBuilder{OraRefreshUsingConstraints}.Origin" /> is non-null, otherwise a new node structure.
            /// </summary>
            /// <returns><see cref="CompoundBuilder{OraRefreshUsingConstraints}.Origin" /> if <see cref="CompoundBuilder{OraRefreshUsingConstraints}.WasModified" /> is false, otherwise the resulting OraRefreshUsingConstraints node.</returns>
            /// <exception cref="MissingMemberException">Not all members of the new OraRefreshUsingConstraints node have been set yet.</exception>
            protected override OraRefreshUsingConstraints BuildImpl()
            {
                // With an origin, the keywords come from the origin and only EnforcedOrTrusted may
                // change.
                if (Origin != null)
                    return this.Origin.Copy(
                        enforcedOrTrusted: this.enforcedOrTrusted,
                        trackerTokenSource: this.CopyTrackerToken);

                try
                {
                    // Without an origin only EnforcedOrTrusted and comments are passed, so the
                    // keyword tokens must be supplied by the emitter; a null EnforcedOrTrusted
                    // throws and is reported as a missing member.
                    return OraEmit.Instance.RefreshUsingConstraints(
                        enforcedOrTrusted: this.enforcedOrTrusted,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
