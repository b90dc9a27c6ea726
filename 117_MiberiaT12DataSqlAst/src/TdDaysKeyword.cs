/*
 * Syntax-tree node for the days form of a days-or-percent value, holding one required Days keyword
 * in slot 0. Validating constructors reject a null keyword, and error constructors leave it null.
 * The nested Serializer stores the single child under its own key, and Copy, Replace and the
 * Builder create new nodes through TdEmit.Instance.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDaysKeyword : TdDaysOrPercent
    {

        public readonly TdKeyword Days;


        [ExcludeFromCodeCoverage]
        internal TdDaysKeyword(TdKeyword days) : this(MemberValidation(days) ? days : null, 0)
        {
        }

        /// <summary>
        /// Returns a bool so it can be used inside constructor initializers; it throws
        /// ArgumentNullException naming Days when the keyword is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword days)
        {
            string argName = (days == null) ? "Days" : null;
            if (argName != null)
                throw new System.ArgumentNullException(argName, ("TdDaysKeyword must not contain null members."));
            return true;
        }

        /// <summary>
        /// The int parameter only tells this unvalidated overload apart from the internal one; the
        /// serializer's CreateObject calls it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDaysKeyword(TdKeyword days, int __filler) : base (0)
        {
            this.Days = days;
        }


        [ExcludeFromCodeCoverage]
        internal TdDaysKeyword(TdKeyword days, ref LocationInfo locationInfo) : this ( ref locationInfo, MemberValidation(days) ? days : null)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TdDaysKeyword(ref LocationInfo locationInfo, TdKeyword days) : base (ref locationInfo, false)
        {
            this.Days = days;
        }


        [ExcludeFromCodeCoverage]
        protected TdDaysKeyword(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDaysKeyword(Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Error node: the base receives isError true and Days stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDaysKeyword(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDaysKeyword(PlainAtom node) : base (node)
        {
        }
        [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get
                {
                    return TdConstants.DaysKeyword;
                }
            }


            /// <summary>
            /// Only index 0 exists, matching a SlotCount of 1; any other index throws.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Days);
                }
                throw new ArgumentException("Index out of bounds");
            }


            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get
                {
                    return 1;
                }
            }


            public const string NodeName = "DaysKeyword";


            private static NodeFactory factory;


            private const long uniqueKey = 639276723623972305;


            /// <summary>
            /// Created on first access and then reused from the static field.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public static Factory<TdDaysKeyword, Builder> Factory
            {
                get
                {
                    return TdDaysKeyword.factory ?? (TdDaysKeyword.factory = new NodeFactory());
                }
            }


            /// <summary>
            /// There is nothing to override, so the copy always reuses the same Days keyword; the
            /// result is registered through TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TdDaysKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = TdEmit.Instance.CreateDaysKeyword(this.Days);
                TrackCopy(result, trackerTokenSource);
                return result;
            }


            /// <summary>
            /// Applies the context to Days and rebuilds the node from the result.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
                return TdEmit.Instance.CreateDaysKeyword(days: ctx.Apply(this.Days));
            }

            [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdDaysKeyword, Builder>
            {
                protected override TdDaysKeyword CreateErrorNode(ref LocationInfo location)
                {
                    return new TdDaysKeyword(ref location);
                }

                protected override TdDaysKeyword CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdDaysKeyword(text);
                }

                public override Builder CreateBuilder(TdDaysKeyword node)
                {
                    return new Builder(node);
                }
            }

            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TdDaysKeyword>
            {
                public override long Key
                {
                    get
                    {
                        return uniqueKey;
                    }
                }


                /// <summary>
                /// Writes the single child that CreateObject reads back.
                /// </summary>
                protected override void WriteChildren(TdDaysKeyword node, SerializerContext ctx)
                {
                    ctx.Write(node.Days);
                }


                protected override TdDaysKeyword CreateObject(SerializerContext ctx)
                {
                    return new TdDaysKeyword((TdKeyword)ctx.Read(), 0);
                }
            }

            /// <summary>
            /// Stages no members of its own, so a fresh build passes only the collected comments to
            /// TdEmit.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TdDaysKeyword>
            {

                
                public Builder(TdDaysKeyword origin = null) : base (origin)
                {
                }

                public override int TypeId
                {
                    get
                    {
                        return TdConstants.DaysKeyword;
                    }
                }



                /// <summary>
                /// With an origin the node is simply copied. Otherwise TdEmit.DaysKeyword creates
                /// it from the comments alone, and an ArgumentNullException from that call becomes
                /// a missing-member exception.
                /// </summary>
                protected override TdDaysKeyword BuildImpl()
                {
                    if (Origin != null)
                        return Origin.Copy(this.CopyTrackerToken);
                    try
                    {
                        return TdEmit.Instance.DaysKeyword(this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
}
