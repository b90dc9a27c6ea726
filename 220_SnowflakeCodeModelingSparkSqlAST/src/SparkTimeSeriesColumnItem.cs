/*
 * Immutable Spark AST node for a column name optionally followed by the TIMESERIES keyword, built
 * on the shared column-name element whose base stores the name. Internal constructors null-check
 * the name before protected ones set the optional keyword, and separate constructors make error or
 * raw-text placeholders for the factory. The node walks as two slots, name then keyword. Its Copy
 * maps a nullable bool onto the keyword so builders and base-class copying can change either part.
 * Replace and the serializer handle both children in that same order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [ExcludeFromCodeCoverage]
    public partial class SparkTimeSeriesColumnItem : SqlColumnNameElement
    {
        /// <summary>
        /// Each constructor reads this field so the static initializer, and with it
        /// SparkLanguageServices.InitToken, has run first.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation throws or returns true, so the conditional always forwards columnName,
        /// and calling it in the initializer checks the name before the base constructor runs. The
        /// keyword is not checked, since an empty option is valid.
        /// </summary>
        internal SparkTimeSeriesColumnItem(
         SqlName columnName,
         Option<SparkKeyword> timeseries)
          : this(
            MemberValidation(columnName)
              ? columnName : null, timeseries, 0)
        {
        }

        private static bool MemberValidation(
         SqlName columnName)
        {
            string invalid_member =

     columnName == null
       ? "ColumnName"
: null;

            if (invalid_member != null)
            {
                throw new ArgumentNullException(
                  invalid_member,
              "SparkTimeSeriesColumnItem must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only selects this unchecked overload, which the serializer uses
        /// directly. The name goes to the base constructor, and only Timeseries is stored here.
        /// </summary>
        protected SparkTimeSeriesColumnItem(
         SqlName columnName,
         Option<SparkKeyword> timeseries,
         int __filler)
            : base(
                  columnName, 0)
        {
            var _ = InitToken;

            Timeseries = timeseries;
        }

        /// <summary>
        /// This field is empty when the keyword is absent; it is public and not readonly, so it can
        /// be reassigned after construction.
        /// </summary>
        public Option<SparkKeyword> Timeseries;

        internal SparkTimeSeriesColumnItem(
        SqlName columnName,
        Option<SparkKeyword> timeseries,
        ref LocationInfo locationInfo)
         : this(
                 ref locationInfo,
                 MemberValidation(columnName)
                   ? columnName : null, timeseries)
        {
        }

        protected SparkTimeSeriesColumnItem(
            ref LocationInfo locationInfo,
         SqlName columnName,
         Option<SparkKeyword> timeseries)
            : base(
                  ref locationInfo,
                   columnName)
        {
            var _ = InitToken;

            Timeseries = timeseries;
        }

        /// <summary>
        /// This and the next three constructors leave the name and keyword unset for error or
        /// raw-text nodes; the location-only overload passes isError true.
        /// </summary>
        protected SparkTimeSeriesColumnItem(
        ref LocationInfo locationInfo,
        bool isError
        )
            : base(
                  ref locationInfo,
                  isError)
        {
            var _ = InitToken;
        }

        protected internal SparkTimeSeriesColumnItem(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        protected internal SparkTimeSeriesColumnItem(ref LocationInfo locationInfo) :
             base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        protected SparkTimeSeriesColumnItem(PlainAtom node) :
             base(node)
        {
            var _ = InitToken;
        }


        public const string NodeName = "TimeSeriesColumnItem";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.TimeSeriesColumnItem;
            }
        }

     [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the name and slot 1 is the optional keyword, which fills the slot itself;
            // SlotCount must stay 2 to match.
            if (index == 0)
            {
                return slot.Fill(ColumnName);
            }
            else if (index == 1)
            {
                return Timeseries.Fill(ref slot);
            }
            else throw new ArgumentException("Index out of bounds");
        }

     [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            { return 2; }


        }

     [ExcludeFromCodeCoverage]
        public static Factory<SparkTimeSeriesColumnItem, Builder> Factory
        { get { return factory ?? (factory = new Factory1089()); } }

        [ExcludeFromCodeCoverage]
        class Factory1089 : Factory<SparkTimeSeriesColumnItem, Builder>
        {
           protected override SparkTimeSeriesColumnItem CreateErrorNode(
                     ref LocationInfo location)
           {
               return new SparkTimeSeriesColumnItem(ref location);
           }

           protected override SparkTimeSeriesColumnItem CreateErrorNode(
                     Sequence<PlainAtom> text)
           {
               return new SparkTimeSeriesColumnItem(text);
           }

           public override Builder CreateBuilder(SparkTimeSeriesColumnItem node)
           {
               return new Builder(node);
           }
        }


        private static Factory<SparkTimeSeriesColumnItem, Builder> factory;

     /// <summary>
     /// Lets base-class copying swap the name while keeping Timeseries, because Copy receives no
     /// flag.
     /// </summary>
     [ExcludeFromCodeCoverage]
        protected override SqlColumnNameElement CopyColumnNameElement(
        SqlName columnName,
        ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
          columnName,
          trackerTokenSource: trackerTokenSource);
        }

     [ExcludeFromCodeCoverage]
        public SparkTimeSeriesColumnItem Copy(
         SqlName columnName = null,
         bool? timeseries = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null flag keeps the current keyword, true supplies Keyword.Timeseries and false
            // gives an empty option; a null name keeps ColumnName. For example, Copy(timeseries:
            // false) on a node that has the keyword returns one with the same name and no keyword.
            var result = SparkEmit.Instance
                .CreateTimeSeriesColumnItem(
                columnName ?? ColumnName,
                timeseries.HasValue
                  ? timeseries.Value ?
                            (Option<SparkKeyword>)(SparkKeyword)Keyword.Timeseries :
                            Option.Empty
                  : Timeseries);

            TrackCopy(result, trackerTokenSource);

            return result;
        }

     [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateTimeSeriesColumnItem(
             ctx.Apply(ColumnName), ctx.Apply(Timeseries));
        }

     [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkTimeSeriesColumnItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            const long uniqueKey = 638398790502491880L;

            /// <summary>
            /// Writes the name, then the keyword option; CreateObject reads them back in that order
            /// through the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(SparkTimeSeriesColumnItem node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                node.Timeseries.Serialize(ctx);
            }

            protected override SparkTimeSeriesColumnItem CreateObject(SerializerContext ctx)
            {
                return new SparkTimeSeriesColumnItem((SqlName)ctx.Read(), Option<SparkKeyword>.Read(ctx), 0);
            }
        }

     [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }
    }
}
