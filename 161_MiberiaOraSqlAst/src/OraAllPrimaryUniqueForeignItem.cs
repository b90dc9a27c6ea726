/*
 * Models a syntax-tree node with exactly one child: a three-way choice between a SqlKeyword, a
 * SqlUniqueSpecification and an OraForeignKey. Nodes come from four sources: internal constructors
 * that validate the choice before chaining to protected ones, the serializer, error-node factories
 * and the nested Builder. Copy, Replace and the Builder create new nodes through OraEmit.Instance
 * and do not call the constructors directly. Navigation exposes the choice as the only slot, index
 * 0. The error-node constructors leave the choice at its default value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAllPrimaryUniqueForeignItem
        : OraCompound
    {
        #region Child accessors

        /// <summary>
        /// The node's only child. Of the constructors, only the two internal ones reject a choice
        /// whose Value is null.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> AllPrimaryUniqueForeignItem;

        #endregion

        #region Construction

        /// <summary>
        /// Returns true so the check can run inside a constructor initializer. On a null Value it
        /// throws, so the ": default" branch in the callers is never taken. The exception reports
        /// NodeName as the parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem)
        {
            var missingParameterName =
                allPrimaryUniqueForeignItem.Value == null ? NodeName : null;

            if (missingParameterName != null)
            {
                throw new System.ArgumentNullException(
                    missingParameterName,
                    "OraAllPrimaryUniqueForeignItem must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validates the choice, then chains to the protected unchecked constructor. The trailing 0
        /// only selects the overload that takes the int filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllPrimaryUniqueForeignItem(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem) : this(MemberValidation(allPrimaryUniqueForeignItem) ? allPrimaryUniqueForeignItem : default, 0) { }

        /// <summary>
        /// Same validation as above, but it keeps the supplied source location by chaining to the
        /// protected location constructor, which passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllPrimaryUniqueForeignItem(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(allPrimaryUniqueForeignItem) ? allPrimaryUniqueForeignItem : default) { }

        /// <summary>
        /// Does no null check. The serializer's CreateObject also calls this constructor, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllPrimaryUniqueForeignItem(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem, int __filler)
            : base(0)
        {
            this.AllPrimaryUniqueForeignItem = allPrimaryUniqueForeignItem;
        }


        [ExcludeFromCodeCoverage]
        protected OraAllPrimaryUniqueForeignItem(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem)
            : base(ref locationInfo, false)
        {
            this.AllPrimaryUniqueForeignItem = allPrimaryUniqueForeignItem;
        }

        /// <summary>
        /// Sets the error flag from the caller and leaves the choice at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAllPrimaryUniqueForeignItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraAllPrimaryUniqueForeignItem(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node at a location with isError true; the factory's CreateErrorNode uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAllPrimaryUniqueForeignItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraAllPrimaryUniqueForeignItem(PlainAtom node)
            : base(node)
        { }

        #endregion
        #region Valid property

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AllPrimaryUniqueForeignItem;

        #endregion
        #region Navigation

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    // Slot 0 is the whole choice. Choice.Fill writes whichever alternative is
                    // present into the slot and returns the value this method passes on.
                    return AllPrimaryUniqueForeignItem.Fill(ref slot);
                default:
                    // Every index other than 0 lands here, which matches SlotCount of 1.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        /// <summary>
        /// MemberValidation also uses this as the parameter name in its ArgumentNullException.
        /// </summary>
        public const string NodeName = "AllPrimaryUniqueForeignItem";

        #region factory

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAllPrimaryUniqueForeignItem, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAllPrimaryUniqueForeignItem, Builder>
        {
            protected override OraAllPrimaryUniqueForeignItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraAllPrimaryUniqueForeignItem(ref location);
            }

            protected override OraAllPrimaryUniqueForeignItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAllPrimaryUniqueForeignItem(text);
            }

            public override Builder CreateBuilder(OraAllPrimaryUniqueForeignItem node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region copy

        [ExcludeFromCodeCoverage]
        public OraAllPrimaryUniqueForeignItem Copy(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem = default(Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice with Kind Undefined, which is the default argument, means "keep the current
            // child". So Copy() with no arguments rebuilds an equal node, while a defined choice
            // replaces the child.
            var result = OraEmit.Instance.CreateAllPrimaryUniqueForeignItem(
                allPrimaryUniqueForeignItem.Kind== ChoiceKind.Undefined ? this.AllPrimaryUniqueForeignItem : allPrimaryUniqueForeignItem);
            // Passes the new node and the optional tracker source to TrackCopy before returning
            // it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over the choice and builds the result through OraEmit.
            return OraEmit.Instance.CreateAllPrimaryUniqueForeignItem(
                ctx.Apply(this.AllPrimaryUniqueForeignItem));
        }
        #endregion
        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAllPrimaryUniqueForeignItem>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraAllPrimaryUniqueForeignItem node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the choice. CreateObject reads it back with Choice.Read, so the two must
                // stay in step.
                node.AllPrimaryUniqueForeignItem.Serialize(ctx);
            }

            protected override OraAllPrimaryUniqueForeignItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so the choice that is read back is not validated
                // for null.
                return new OraAllPrimaryUniqueForeignItem(
                    Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey>.Read(ctx), 0);
            }
        }

        #endregion
        #region Comparation
        #endregion

        /// <summary>
        /// Serves as this type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723778619462;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraAllPrimaryUniqueForeignItem>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's choice; without one, the choice
            /// stays at default until the setter is used.
            /// </summary>
            public Builder(OraAllPrimaryUniqueForeignItem origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.allPrimaryUniqueForeignItem = origin.AllPrimaryUniqueForeignItem;
                }
            }

            public override int TypeId => OraConstants.AllPrimaryUniqueForeignItem;

            private Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItem;
            /// <summary>
            /// Nested builder for editing the choice in place. Once it exists, BuildImpl builds
            /// from it and not from the plain field.
            /// </summary>
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlUniqueSpecification, OraForeignKey> allPrimaryUniqueForeignItemBuilder;

            /// <summary>
            /// Created on first access from the current choice value.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlUniqueSpecification, OraForeignKey> AllPrimaryUniqueForeignItemBuilder =>
                this.allPrimaryUniqueForeignItemBuilder
                    ?? (this.allPrimaryUniqueForeignItemBuilder = CreateChoiceBuilder(this.allPrimaryUniqueForeignItem));
            public Choice<SqlKeyword, SqlUniqueSpecification, OraForeignKey> AllPrimaryUniqueForeignItem
            {
                get => this.allPrimaryUniqueForeignItem;
                set
                {
                    // A null Value is rejected only when there is no origin. With an origin the
                    // value is accepted and passed on to Copy, which keeps the origin's child if
                    // the choice's Kind is Undefined.
                    if(Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "AllPrimaryUniqueForeignItem value can't be null.");
                    }
                    this.allPrimaryUniqueForeignItem = value;
                    SetModified();
                    // Drops any nested builder so that BuildImpl uses the value just set and not
                    // an older builder.
                    this.allPrimaryUniqueForeignItemBuilder = null;
                }
            }

            protected override OraAllPrimaryUniqueForeignItem BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    // Builds the nested builder if there is one, stores its result back in the
                    // field, and copies the origin with that choice and the copy-tracker token.
                    return origin.Copy(
                        allPrimaryUniqueForeignItemBuilder != null
                            ?this.allPrimaryUniqueForeignItem= this.allPrimaryUniqueForeignItemBuilder.Build()    
                            : this.allPrimaryUniqueForeignItem,
                        CopyTrackerToken);
                }
                // With no origin, OraEmit creates a fresh node. An ArgumentNullException is turned
                // into the base class's missing-member exception.
                try
                {
                    var factory = OraEmit.Instance;
                    // Calls OraEmit.AllPrimaryUniqueForeignItem, which is a different method from
                    // the CreateAllPrimaryUniqueForeignItem that Copy uses.
                    return factory.AllPrimaryUniqueForeignItem(
                        allPrimaryUniqueForeignItemBuilder != null
                            ?this.allPrimaryUniqueForeignItem= this.allPrimaryUniqueForeignItemBuilder.Build()    
                            : this.allPrimaryUniqueForeignItem);
                }
                catch(System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
