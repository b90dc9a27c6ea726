/*
 * Provides the constructors, child-slot enumeration and factory access for the CREATE EXTERNAL
 * FILE FORMAT node. The internal constructors check all nine children for null through
 * MemberValidation and then pass them to protected constructors that assign the fields. The
 * error-node constructors take only a location or raw text and leave every child null. GetSlot and
 * SlotCount expose the nine children by fixed index in source order, and the Factory property
 * lazily supplies a NodeFactory for error nodes and builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;


namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlCreateExternalFileFormat
    {
        
        /// <summary>
        /// Initialized when the class is first used, from the language services' token.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        private static TSqlCreateExternalFileFormat.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal TSqlCreateExternalFileFormat(
            SqlKeyword create
            , SqlKeyword external
            , SqlKeyword file
            , SqlKeyword format
            , SqlName name
            , SqlKeyword with
            , SqlPunctuator lpar
            , Sequence<ISqlCreateTableOption,SqlComma> options
            , SqlPunctuator rpar
            ) : this( MemberValidation(create, external, file, format, name, with, lpar, options, rpar) ? create : null
            , external
            , file
            , format
            , name
            , with
            , lpar
            , options
            , rpar
            , 0
            ){}


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword create
            , SqlKeyword external
            , SqlKeyword file
            , SqlKeyword format
            , SqlName name
            , SqlKeyword with
            , SqlPunctuator lpar
            , Sequence<ISqlCreateTableOption,SqlComma> options
            , SqlPunctuator rpar
            ){
            // The first null wins, checked in source order. For example, if create is present but
            // name and rpar are both null, the exception names "Name".
            string emptyParameter = create == null ? "Create"
                : external == null ? "External"
                : file == null ? "File"
                : format == null ? "Format"
                : name == null ? "Name"
                : with == null ? "With"
                : lpar == null ? "Lpar"
                : options == null ? "Options"
                : rpar == null ? "Rpar"
                : null;
            if(emptyParameter != null)
                throw new ArgumentNullException(emptyParameter, "TSqlCreateExternalFileFormat must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the internal one with the same nine
        /// parameters. It skips validation, so callers must supply non-null members themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateExternalFileFormat(
            SqlKeyword create
            , SqlKeyword external
            , SqlKeyword file
            , SqlKeyword format
            , SqlName name
            , SqlKeyword with
            , SqlPunctuator lpar
            , Sequence<ISqlCreateTableOption,SqlComma> options
            , SqlPunctuator rpar, int __filler) : base(0)
        {
            // Reading the static field makes sure the class's static initializer has run before
            // any instance finishes constructing.
            _ = InitToken;
            Create = create;
            External = external;
            File = file;
            Format = format;
            Name = name;
            With = with;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }


        [ExcludeFromCodeCoverage]
        internal TSqlCreateExternalFileFormat(
            SqlKeyword create
            , SqlKeyword external
            , SqlKeyword file
            , SqlKeyword format
            , SqlName name
            , SqlKeyword with
            , SqlPunctuator lpar
            , Sequence<ISqlCreateTableOption,SqlComma> options
            , SqlPunctuator rpar
            , ref LocationInfo locationInfo
            ) : this(
                ref locationInfo
                , MemberValidation(create, external, file, format, name, with, lpar, options, rpar) ? create : null
                , external
                , file
                , format
                , name
                , with
                , lpar
                , options
                , rpar
            ){}

        [ExcludeFromCodeCoverage]
        protected TSqlCreateExternalFileFormat(
            ref LocationInfo locationInfo
            , SqlKeyword create
            , SqlKeyword external
            , SqlKeyword file
            , SqlKeyword format
            , SqlName name
            , SqlKeyword with
            , SqlPunctuator lpar
            , Sequence<ISqlCreateTableOption,SqlComma> options
            , SqlPunctuator rpar
            ) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            External = external;
            File = file;
            Format = format;
            Name = name;
            With = with;
            Lpar = lpar;
            Options = options;
            Rpar = rpar;
        }

        
        [ExcludeFromCodeCoverage]
        protected TSqlCreateExternalFileFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateExternalFileFormat(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateExternalFileFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlCreateExternalFileFormat(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.CreateExternalFileFormat; } }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 7 is the options sequence, which fills the slot itself. Any index outside 0 to
            // 8 throws, which matches SlotCount.
            return index switch
            {
                0 => slot.Fill(Create),
                1 => slot.Fill(External),
                2 => slot.Fill(File),
                3 => slot.Fill(Format),
                4 => slot.Fill(Name),
                5 => slot.Fill(With),
                6 => slot.Fill(Lpar),
                7 => Options.Fill(ref slot),
                8 => slot.Fill(Rpar),

                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlCreateExternalFileFormat, TSqlCreateExternalFileFormat.Builder> Factory
        {
            // The NodeFactory is created on first access and reused on every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

    }
}
