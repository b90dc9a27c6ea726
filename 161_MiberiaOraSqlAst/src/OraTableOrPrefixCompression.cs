/*
 * Represents an Oracle SQL syntax-tree node holding one Choice between an OraTableCompression and
 * an OraPrefixCompression. Because it derives from OraTablePartitionDescriptionItem, it can appear
 * in the item sequence of OraTablePartitionDescription. Nodes are made by the validating internal
 * constructors, by Copy and Replace through OraEmit.Instance, by the nested Builder, or by the
 * Serializer, which skips validation. The Builder holds the child either directly or through a
 * lazily created ChoiceBuilder and resolves that in BuildImpl. NodeFactory backs the static
 * Factory with error-node and builder creation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTableOrPrefixCompression : OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The only child, returned for slot 0. A Choice with a null Value is refused by
        /// MemberValidation.
        /// </summary>
        public readonly Choice<OraTableCompression, OraPrefixCompression> TableOrPrefixCompression;

        public const string NodeName = "TableOrPrefixCompression";

        #region GeneratedMembers
        /// <summary>
        /// Filled on the first read of Factory; later reads return the same instance.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key, which is how serialized data is matched to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778861638L;

        #region MemberValidation
        /// <summary>
        /// Written as a bool-returning check so it fits into a constructor initializer expression.
        /// It throws ArgumentNullException named after NodeName when the Value is null and
        /// otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression) 
        {
            var error = tableOrPrefixCompression.Value == null ? NodeName : null;
            if (error != null) { throw new ArgumentNullException(error, $"{nameof(OraTableOrPrefixCompression)} must not contain null members."); }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Validating entry point without location; it forwards to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableOrPrefixCompression(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression) : this(MemberValidation(tableOrPrefixCompression) ? tableOrPrefixCompression : default, 0) { }

        /// <summary>
        /// Validating entry point with location; it forwards to the constructor that sets isError
        /// to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableOrPrefixCompression(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOrPrefixCompression) ? tableOrPrefixCompression : default) { }

        /// <summary>
        /// Assigns the child with no null check; used by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrPrefixCompression(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression, int __filler)
            : base(__filler = 0) // this dummy parameter gets optimized away, and it's needed to distinguish from a wider constructor
        {
            TableOrPrefixCompression = tableOrPrefixCompression;
        }

        /// <summary>
        /// Non-error node with location info and a child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrPrefixCompression(ref LocationInfo locationInfo, Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression)
            : base(ref locationInfo, false) 
        {
            TableOrPrefixCompression = tableOrPrefixCompression;
        }

        /// <summary>
        /// Location and error flag only; the child keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrPrefixCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from raw text, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableOrPrefixCompression(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location; the base always receives isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableOrPrefixCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Built from a PlainAtom; no child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableOrPrefixCompression(PlainAtom node)
            : base(node)
        { }
        #endregion

        /// <summary>
        /// Matches Builder.TypeId, so both sides identify the same node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return OraConstants.TableOrPrefixCompression; }  
        }

        /// <summary>
        /// SlotCount is 1, so index 0 is the only accepted index; others throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Lets the chosen alternative fill the slot and returns Fill's result.
                    return TableOrPrefixCompression.Fill(ref slot);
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
        /// Creates the NodeFactory on first use and caches it statically.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTableOrPrefixCompression, Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing nothing leaves the Choice at its default Kind, which keeps the existing child.
        /// Any other Choice replaces it. The copy is then tracked with the given token source,
        /// which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableOrPrefixCompression Copy(
              Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newCopy = OraEmit.Instance.CreateTableOrPrefixCompression(
                 tableOrPrefixCompression.Kind == default ? TableOrPrefixCompression : tableOrPrefixCompression);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // Applies the replacer context to the child before building the replacement node.
            return OraEmit.Instance.CreateTableOrPrefixCompression(
                  ctx.Apply(TableOrPrefixCompression));
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and builders from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableOrPrefixCompression, Builder> 
        {
            protected override OraTableOrPrefixCompression CreateErrorNode(ref LocationInfo location) 
            {
                return new OraTableOrPrefixCompression(ref location);
            }

            protected override OraTableOrPrefixCompression CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new OraTableOrPrefixCompression(text);
            }

            public override Builder CreateBuilder(OraTableOrPrefixCompression node) 
            {
                return new Builder(node);
            }
        }

        #region Serializer
        /// <summary>
        /// Exported as ISerializerDelegate through MEF so composition can load it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTableOrPrefixCompression>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTableOrPrefixCompression node, SerializerContext ctx)
            {
                // Exactly one child is written, mirroring the single Read in CreateObject.
                node.TableOrPrefixCompression.Serialize(ctx);
            }

            protected override OraTableOrPrefixCompression CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor: no validation and no location info.
                return new OraTableOrPrefixCompression(
                      Choice<OraTableCompression, OraPrefixCompression>.Read(ctx) // Field TableOrPrefixCompression
                    , 0);
            }
        }
        #endregion

        /// <summary>
        /// Edits an existing node when given an origin; otherwise it assembles a new one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableOrPrefixCompression>
        {
            /// <summary>
            /// Child value, copied from the origin if one was given.
            /// </summary>
            private Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression;
            /// <summary>
            /// Created only when TableOrPrefixCompressionBuilder is read; once set, BuildImpl
            /// builds from it instead of the field.
            /// </summary>
            private ChoiceBuilder<OraTableCompression, OraPrefixCompression> tableOrPrefixCompressionBuilder;

            public Builder(OraTableOrPrefixCompression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tableOrPrefixCompression = origin.TableOrPrefixCompression;
                }
            }

            public override int TypeId 
            {
                get { return OraConstants.TableOrPrefixCompression; }
            }


            public ChoiceBuilder<OraTableCompression, OraPrefixCompression> TableOrPrefixCompressionBuilder
            {
                get
                {
                    // The first access seeds a ChoiceBuilder from the current value; later
                    // accesses reuse it until the setter runs.
                    return this.tableOrPrefixCompressionBuilder
                        ?? (this.tableOrPrefixCompressionBuilder = this.CreateChoiceBuilder<OraTableCompression, OraPrefixCompression>(this.tableOrPrefixCompression));
                }
            }
            public Choice<OraTableCompression, OraPrefixCompression> TableOrPrefixCompression
            {
                get { return tableOrPrefixCompression; }
                set 
                {
                    // The null check applies only to fresh builds; edits of an origin may assign a
                    // Choice with a null Value.
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException(nameof(value), $"{nameof(TableOrPrefixCompression)} value can't be null."); 
                    }
                    this.tableOrPrefixCompression = value;
                    this.SetModified();
                    // Clears the sub-builder so the newly assigned value wins in BuildImpl.
                    this.tableOrPrefixCompressionBuilder = null;
                }
            }

            protected override OraTableOrPrefixCompression BuildImpl() 
            {
                // With an origin, it returns a copy carrying the builder's value. A sub-builder
                // result is stored back into the field first.
                if (Origin != null) 
                {
                    return Origin.Copy(
                          (tableOrPrefixCompressionBuilder != null ? this.tableOrPrefixCompression = tableOrPrefixCompressionBuilder.Build() : this.tableOrPrefixCompression)
                        , CopyTrackerToken);
                }
                else 
                {
                    // Without an origin, any ArgumentNullException from creation is rethrown via
                    // GetMissingMemberException.
                    try 
                    {
                        return OraEmit.Instance.TableOrPrefixCompression(
                              (tableOrPrefixCompressionBuilder != null ? this.tableOrPrefixCompression = tableOrPrefixCompressionBuilder.Build() : this.tableOrPrefixCompression)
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
