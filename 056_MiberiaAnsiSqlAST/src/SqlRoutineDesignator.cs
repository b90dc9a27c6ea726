/*
 * An immutable syntax-tree node for a routine designator: an optional SPECIFIC keyword, a routine
 * type, a name, an optional parameter list, an optional FOR keyword and an optional name after it.
 * Tree walkers see these as six ordered slots. RoutineType and Name are required and checked by
 * MemberValidation, while the other four are Option values. Copy, Replace and the serializer all
 * rebuild nodes from the same six parts in the same order. The Builder keeps the two keywords as
 * nullable flags rather than keyword nodes and turns them back into keywords when built, either
 * through the origin's Copy or through SqlEmit. CodeUnitCategory reports FUNCTION or PROCEDURE
 * from the routine type's keyword kind.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Routine Designator 
    /// </summary>
    public partial class SqlRoutineDesignator : SqlCompound, ICodeUnitPart
    {
        /// <summary>
        ///  optional attribute
        /// </summary>
        public readonly Option<SqlKeyword> Specific;
        /// <summary>
        /// Routine Type 
        /// </summary>
        public readonly SqlRoutineType RoutineType;

        /// <summary>
        /// Required; MemberValidation throws if it is null.
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        ///  Argument List
        /// </summary>
        public readonly Option<SqlParameterList> ParameterList;
        /// <summary>
        /// No shown check ties this keyword to ForName, so either one can be present without the
        /// other.
        /// </summary>
        public readonly Option<SqlKeyword> For;

        public readonly Option<SqlName> ForName; 


        public const string NodeName = "RoutineDesignator";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485545902L;
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.RoutineDesignator; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches field order and the order used by the serializer; the optional
            // members fill the slot through their Option.
            switch (index)
            {
                case 0:
                    return Specific.Fill(ref slot);
                case 1:
                    return slot.Fill(RoutineType);
                case 2:
                    return slot.Fill(Name);
                case 3:
                    return ParameterList.Fill(ref slot);
                case 4:
                    return For.Fill(ref slot);
                case 5:
                    return ForName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Six slots, one for each case 0 to 5 above.
            get { return 6; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoutineDesignator, SqlRoutineDesignator.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public SqlRoutineDesignator Copy(bool? specific = null, SqlRoutineType routineType = null, SqlName name = null, Option<SqlParameterList>? parameterList = null, bool? @for = null, Option<SqlName>? forName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Tri-state flag: null keeps the current keyword, true always makes a fresh SPECIFIC
            // keyword even if one exists, and false clears it. For example, Copy(specific: false)
            // on a SPECIFIC designator yields Option.Empty.
            Option<SqlKeyword> specificKeyword = specific.HasValue
                ? (specific.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Specific : (Option<SqlKeyword>)Option.Empty)
                : Specific;
            // Null means keep for RoutineType and Name, so Copy can replace these required members
            // but never clear them.
            SqlRoutineType newRoutineType = routineType ?? RoutineType;
            SqlName newName = name ?? Name;
            // The nullable Option separates the two cases: null keeps the current list, while a
            // passed empty Option clears it.
            Option<SqlParameterList> newParameterList = parameterList ?? ParameterList;
            // Same tri-state rule as SPECIFIC: null keeps, true makes a fresh FOR keyword, false
            // clears.
            Option<SqlKeyword> forKeyword = @for.HasValue
                ? (@for.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.For : (Option<SqlKeyword>)Option.Empty)
                : For;
            // forName follows the same rule as parameterList, where null keeps and an empty Option
            // clears.
            SqlRoutineDesignator copy = SqlEmit.Instance.CreateRoutineDesignator(specificKeyword, newRoutineType, newName, newParameterList, forKeyword, forName ?? ForName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the six parts goes through the context, optional ones as Options, and a new
            // node is emitted from the results.
            return SqlEmit.Instance.CreateRoutineDesignator(ctx.Apply<SqlKeyword>(Specific), ctx.Apply<SqlRoutineType>(RoutineType), ctx.Apply<SqlName>(Name), ctx.Apply<SqlParameterList>(ParameterList), ctx.Apply<SqlKeyword>(For), ctx.Apply<SqlName>(ForName));
        }

        public string CodeUnitCategory
        { 
            get
            {
                // Every kind other than Procedure reports FUNCTION.
                return RoutineType.RoutineType.Kind != Keyword.Procedure ? "FUNCTION" : "PROCEDURE";
            }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlRoutineType routineType, SqlName name)
        {
            // RoutineType is checked first, so if both are null the exception names RoutineType.
            string expr = (routineType is null) ? "RoutineType" : (name is null) ? "Name" : null;
            if (expr != null)
            {
                throw new ArgumentNullException(expr, "SqlRoutineDesignator must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The ternary always picks specific, because MemberValidation throws rather than returning
        /// false; default is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRoutineDesignator(Option<SqlKeyword> specific, SqlRoutineType routineType, SqlName name, Option<SqlParameterList> parameterList, Option<SqlKeyword> @for, Option<SqlName> forName) : this(MemberValidation(routineType, name) ? specific : default, routineType, name, parameterList, @for, forName, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlRoutineDesignator(Option<SqlKeyword> specific, SqlRoutineType routineType, SqlName name, Option<SqlParameterList> parameterList, Option<SqlKeyword> @for, Option<SqlName> forName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(routineType, name) ? specific : default, routineType, name, parameterList, @for, forName) { }

        /// <summary>
        /// Assigns all six members with no checks; the int only selects this overload, and the
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineDesignator(Option<SqlKeyword> specific, SqlRoutineType routineType, SqlName name, Option<SqlParameterList> parameterList, Option<SqlKeyword> @for, Option<SqlName> forName, int __filler)
            : base(0)
        {
            this.Specific = specific;
            this.RoutineType = routineType;
            this.Name = name;
            this.ParameterList = parameterList;
            this.For = @for;
            this.ForName = forName;
        }
        /// <summary>
        /// Unchecked like the filler overload, but also records the location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineDesignator(ref LocationInfo locationInfo, Option<SqlKeyword> specific, SqlRoutineType routineType, SqlName name, Option<SqlParameterList> parameterList, Option<SqlKeyword> @for, Option<SqlName> forName)
            : base(ref locationInfo, false)
        {
            this.Specific = specific;
            this.RoutineType = routineType;
            this.Name = name;
            this.ParameterList = parameterList;
            this.For = @for;
            this.ForName = forName;
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineDesignator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineDesignator(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlRoutineDesignator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineDesignator(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Exposes Name through the ISqlName interface.
        /// </summary>
        public ISqlName GetName() => Name;
    }

    public partial class SqlRoutineDesignator
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutineDesignator, SqlRoutineDesignator.Builder>
        {
            protected override SqlRoutineDesignator CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoutineDesignator(ref location);
            }
            protected override SqlRoutineDesignator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoutineDesignator(text);
            }
            public override SqlRoutineDesignator.Builder CreateBuilder(SqlRoutineDesignator node)
            {
                return new SqlRoutineDesignator.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRoutineDesignator>
        {
            public override long Key
            {
                get { return SqlRoutineDesignator.uniqueKey; }
            }
            protected override void WriteChildren(SqlRoutineDesignator node, SerializerContext ctx)
            {
                 // This write order must match the read order in CreateObject: Specific,
                 // RoutineType, Name, ParameterList, For, ForName.
                 node.Specific.Serialize(ctx);
                 ctx.Write(node.RoutineType);
                 ctx.Write(node.Name);
                 node.ParameterList.Serialize(ctx);
                 node.For.Serialize(ctx);
                 node.ForName.Serialize(ctx);
            }
            protected override SqlRoutineDesignator CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked filler constructor, so MemberValidation does not run on
                // deserialized data.
                return new SqlRoutineDesignator(Option<SqlKeyword>.Read(ctx), (SqlRoutineType)ctx.Read(), (SqlName)ctx.Read(), Option<SqlParameterList>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRoutineDesignator>
        {
            /// <summary>
            /// Null means the keyword was never set; true or false is passed to Copy or SqlEmit as
            /// is.
            /// </summary>
            private bool? specific;
            private BaseBuilder.Member<SqlRoutineType> routineType;
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlParameterList> parameterList;
            private bool? @for;
            private BaseBuilder.Member<SqlName> forName;

            public Builder(SqlRoutineDesignator origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Specific.HasValue)
                    {
                        // HasValue is always true inside this branch, so the flag becomes true; an
                        // origin without SPECIFIC leaves it null rather than false.
                        specific = origin.Specific.HasValue;
                    }
                    routineType.Value = origin.RoutineType;
                    name.Value = origin.Name;
                    if (origin.ParameterList.HasValue)
                    {
                        // Only a present list is copied; an empty Option leaves the member unset.
                        parameterList.Value = origin.ParameterList.Value;
                    }
                    if (origin.For.HasValue)
                    {
                        // Same pattern as SPECIFIC: the flag becomes true only when the origin has
                        // FOR, otherwise it stays null.
                        @for = origin.For.HasValue;
                    }
                    if (origin.ForName.HasValue)
                    {
                        forName.Value = origin.ForName.Value;
                    }
                }
            }
            public override int TypeId
            {
                get { return SqlConstants.RoutineDesignator; }
            }
            public bool? Specific
            {
                get { return specific; }
                set
                {
                    specific = value;
                    // Plain fields do not go through a Member, so the builder has to be marked
                    // modified by hand.
                    SetModified();
                }
            }
            public SqlRoutineType RoutineType
            {
                get { return routineType.Value; }
                // Null is rejected immediately because RoutineType is required.
                set { routineType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoutineType value can't be null."), this); }
            }
            public TBuilder GetRoutineTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlRoutineType, TNode, TBuilder>(factory, ref routineType);
            }
            public void SetRoutineTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineType
            {
                routineType.SetBuilder((IAstBuilder<SqlRoutineType>)builder, this);
            }
            public MemberProxy<SqlRoutineType> GetRoutineTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlRoutineDesignator.Builder, SqlRoutineType>(this, b => ref b.routineType);
            }
            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected immediately because Name is required.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlRoutineDesignator.Builder, SqlName>(this, b => ref b.name);
            }
            public SqlParameterList ParameterList
            {
                get { return parameterList.Value; }
                // Unlike the required members, null is accepted here because the list is optional.
                set { parameterList.SetValue(value, this); }
            }
            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref parameterList);
            }
            public SqlParameterList.Builder GetParameterListBuilder()
            {
                return GetParameterListBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
            }
            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParameterList
            {
                parameterList.SetBuilder((IAstBuilder<SqlParameterList>)builder, this);
            }
            public MemberProxy<SqlParameterList> GetParameterListSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlRoutineDesignator.Builder, SqlParameterList>(this, b => ref b.parameterList);
            }
            public bool? For
            {
                get { return @for; }
                set
                {
                    @for = value;
                    SetModified();
                }
            }
            public SqlName ForName
            {
                get { return forName.Value; }
                // Accepts null because ForName is optional.
                set { forName.SetValue(value, this); }
            }
            public TBuilder GetForNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref forName);
            }
            public void SetForNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                forName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            public MemberProxy<SqlName> GetForNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<SqlRoutineDesignator.Builder, SqlName>(this, b => ref b.forName);
            }
            protected override SqlRoutineDesignator BuildImpl()
            {
                // With an origin, the build goes through Copy, so a null keyword flag keeps
                // whatever the origin had; this path is outside the try, so ArgumentNullException
                // is not converted, and Comments is not passed.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        specific,
                        routineType.GetValue(),
                        name.GetValue(),
                        Option.New<SqlParameterList>(((IBuilder<SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value),
                        @for,
                        Option.New<SqlName>(((IBuilder<SqlName>)forName.Builder)?.Build() ?? forName.Value),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the required members come first and the keyword flags
                    // follow them, which differs from the field order; Comments is passed here.
                    return SqlEmit.Instance.RoutineDesignator(
                        routineType.GetValue(),
                        name.GetValue(),
                        specific,
                        ((IBuilder<SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value,
                        @for,
                        ((IBuilder<SqlName>)forName.Builder)?.Build() ?? forName.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from SqlEmit is rethrown as the missing-member
                    // exception from GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
