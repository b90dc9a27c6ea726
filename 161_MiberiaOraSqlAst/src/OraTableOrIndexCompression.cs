/*
 * Represents one Oracle SQL syntax-tree node whose only child is a Choice between an
 * OraTableCompression and an OraIndexCompression. Nodes come from the validating internal
 * constructors, from Copy and Replace (both through OraEmit.Instance), from the nested Builder, or
 * from the Serializer, which rebuilds them without validation. The Builder keeps the child as a
 * plain value or as a lazily created ChoiceBuilder, and BuildImpl turns its state into either a
 * copy of the origin node or a brand-new node. NodeFactory produces error nodes and builders for
 * the shared Factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTableOrIndexCompression : OraCompound
    {
        /// <summary>
        /// The single child, exposed as slot 0. The validating constructors reject a Choice whose
        /// Value is null.
        /// </summary>
        public readonly Choice<OraTableCompression, OraIndexCompression> TableOrIndexCompression;

        public const string NodeName = "TableOrIndexCompression";

        #region GeneratedMembers
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, so it is what associates this node type with its
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723778860294L;

        #region MemberValidation
        /// <summary>
        /// Returns bool so it can run inside a constructor initializer, where statements are not
        /// allowed. It either returns true or throws, so the callers' ": default" branch is never
        /// taken. The exception's parameter name is NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression) 
        {
            var error = tableOrIndexCompression.Value == null ? NodeName : null;
            if (error != null) { throw new ArgumentNullException(error, $"{nameof(OraTableOrIndexCompression)} must not contain null members."); }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Validates the child and then chains to the filler constructor, so the node gets no
        /// location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableOrIndexCompression(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression) : this(MemberValidation(tableOrIndexCompression) ? tableOrIndexCompression : default, 0) { }

        /// <summary>
        /// Validates the child and then chains to the location constructor, which marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableOrIndexCompression(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOrIndexCompression) ? tableOrIndexCompression : default) { }

        /// <summary>
        /// Stores the child without validation. Serializer.CreateObject uses it, so deserialized
        /// data is not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrIndexCompression(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression, int __filler)
            : base(__filler = 0) // this dummy parameter gets optimized away, and it's needed to distinguish from a wider constructor
        {
            TableOrIndexCompression = tableOrIndexCompression;
        }

        /// <summary>
        /// Attaches location info and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrIndexCompression(ref LocationInfo locationInfo, Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression)
            : base(ref locationInfo, false) 
        {
            TableOrIndexCompression = tableOrIndexCompression;
        }

        /// <summary>
        /// Leaves the child at its default value; the caller decides whether the node counts as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrIndexCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
        /// calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableOrIndexCompression(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is always true and the child stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableOrIndexCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a PlainAtom; the child stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrIndexCompression(PlainAtom node)
            : base(node)
        { }
        #endregion

        /// <summary>
        /// Same constant as Builder.TypeId, so a node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return OraConstants.TableOrIndexCompression; }  
        }

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Returns whatever Fill reports after writing the active alternative into the
                    // slot.
                    return TableOrIndexCompression.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Lazily creates the NodeFactory and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTableOrIndexCompression, Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A Choice whose Kind equals its default is read as "not supplied", so Copy() keeps the
        /// current child while Copy(x) uses x. The new node is then registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableOrIndexCompression Copy(
              Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newCopy = OraEmit.Instance.CreateTableOrIndexCompression(
                 tableOrIndexCompression.Kind == default ? TableOrIndexCompression : tableOrIndexCompression);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // The child is passed through ctx.Apply first, so replacements inside it are included
            // in the new node.
            return OraEmit.Instance.CreateTableOrIndexCompression(
                  ctx.Apply(TableOrIndexCompression));
        }

        /// <summary>
        /// Supplies error nodes in two forms (by location or by raw text) and builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableOrIndexCompression, Builder> 
        {
            protected override OraTableOrIndexCompression CreateErrorNode(ref LocationInfo location) 
            {
                return new OraTableOrIndexCompression(ref location);
            }

            protected override OraTableOrIndexCompression CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new OraTableOrIndexCompression(text);
            }

            public override Builder CreateBuilder(OraTableOrIndexCompression node) 
            {
                return new Builder(node);
            }
        }

        #region Serializer
        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate so composition
        /// can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTableOrIndexCompression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTableOrIndexCompression node, SerializerContext ctx)
            {
                // Writes the only child; CreateObject must read back exactly this one item.
                node.TableOrIndexCompression.Serialize(ctx);
            }

            protected override OraTableOrIndexCompression CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so no location info is restored.
                return new OraTableOrIndexCompression(
                      Choice<OraTableCompression, OraIndexCompression>.Read(ctx) // Field TableOrIndexCompression
                    , 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableOrIndexCompression>
        {
            /// <summary>
            /// The current child value, seeded from the origin when there is one.
            /// </summary>
            private Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression;
            /// <summary>
            /// Non-null only after TableOrIndexCompressionBuilder has been read; while set,
            /// BuildImpl prefers it over the plain field.
            /// </summary>
            private ChoiceBuilder<OraTableCompression, OraIndexCompression> tableOrIndexCompressionBuilder;

            public Builder(OraTableOrIndexCompression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tableOrIndexCompression = origin.TableOrIndexCompression;
                }
            }

            public override int TypeId 
            {
                get { return OraConstants.TableOrIndexCompression; }
            }


            public ChoiceBuilder<OraTableCompression, OraIndexCompression> TableOrIndexCompressionBuilder
            {
                get
                {
                    // Seeded from the current value on first access, then cached until the setter
                    // clears it.
                    return this.tableOrIndexCompressionBuilder
                        ?? (this.tableOrIndexCompressionBuilder = this.CreateChoiceBuilder<OraTableCompression, OraIndexCompression>(this.tableOrIndexCompression));
                }
            }
            public Choice<OraTableCompression, OraIndexCompression> TableOrIndexCompression
            {
                get { return tableOrIndexCompression; }
                set 
                {
                    // A null Value is rejected only when building a fresh node. When editing an
                    // origin, it is accepted.
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException(nameof(value), $"{nameof(TableOrIndexCompression)} value can't be null."); 
                    }
                    this.tableOrIndexCompression = value;
                    this.SetModified();
                    // Drops the cached sub-builder so BuildImpl uses the value just assigned
                    // instead of older builder state.
                    this.tableOrIndexCompressionBuilder = null;
                }
            }

            protected override OraTableOrIndexCompression BuildImpl() 
            {
                // The origin path goes through Copy. If the sub-builder exists, its result is also
                // written back into the field.
                if (Origin != null) 
                {
                    return Origin.Copy(
                          (tableOrIndexCompressionBuilder != null ? this.tableOrIndexCompression = tableOrIndexCompressionBuilder.Build() : this.tableOrIndexCompression)
                        , CopyTrackerToken);
                }
                else 
                {
                    // For a fresh node, an ArgumentNullException raised during creation is
                    // rethrown as the exception GetMissingMemberException returns.
                    try 
                    {
                        return OraEmit.Instance.TableOrIndexCompression(
                              (tableOrIndexCompressionBuilder != null ? this.tableOrIndexCompression = tableOrIndexCompressionBuilder.Build() : this.tableOrIndexCompression)
                            );
                    }
                    catch (ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
