/*
 * Supplies the Db2 SQL pretty printer as one lazily created shared instance and exports it through
 * MEF as a PrettyPrinter. SetupContext gives each context the comment templates for comments
 * above, left of, right of and below a node. Reset reaches that instance only after Instance has
 * created it.
 */
namespace Miberia.DB2.Sql.Tools.PrettyPrinter
{
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.PrettyPrinter;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using static Zenletia.Common.Tools.PrettyPrinter.Base;
    using static Zenletia.Common.Tools.PrettyPrinter.PrintOp;
    using static Zenletia.Common.Tools.PrettyPrinter.Template;
    

    /// <summary>
    /// Generates <see cref="PrettyPrinterContext"/>
    /// instances that are used for producing pretty printed representations
    /// for Db2 SQL ASTs.
    /// </summary>
    [Export(typeof(PrettyPrinter))]
    public class Db2PrettyPrinter : PrettyPrinter
    {
        #region Common definitions for comments display

        /// <summary>
        /// Single-element op array, internal so other types in the assembly can reuse it inside
        /// templates.
        /// </summary>
        internal static readonly PrintOp[] OptNewLineOp = [PrintOp.OptNewLine];

        /// <summary>
        /// Seven slots; the third and sixth hold an optional new line, and the rest stay empty.
        /// </summary>
        static readonly AstTemplate aboveCommentsTemplate =
            _[
              [], [],
              [OptNewLineOp],[],
              [],[OptNewLineOp],
              []
            ];
        /// <summary>
        /// Like the above template, but the optional new lines sit in the second and sixth slots.
        /// </summary>
        static readonly AstTemplate belowCommentsTemplate =
            _[
               [],[OptNewLineOp],
               [],[],
               [],[OptNewLineOp],
               []
             ];
        /// <summary>
        /// Same slot layout as the above template, with optional spaces instead of new lines.
        /// </summary>
        static readonly AstTemplate leftCommentsTemplate =
            _[
              [],[],
              [[OptSpace]],[],
              [],[[OptSpace]],
              []
            ];
        /// <summary>
        /// Optional spaces in the second and sixth slots, matching the below template's layout.
        /// </summary>
        static readonly AstTemplate rightCommentsTemplate =
            _[
                [], [[OptSpace]],
                [],[],
                [],[[OptSpace]],
                []
            ];
        static readonly AstTemplate newLineInComments =
            _[
                [],[],
                [],[],
                [],[OptNewLineOp],
                []
            ];

        #endregion

        static readonly Nil InitToken = Db2LanguageServices.InitToken;

        public override string Language => "Db2SQL";

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        [ExcludeFromCodeCoverage]
        Db2PrettyPrinter() : base(null)
        { }
        
        /// <summary>
        /// CompareExchange stores a new printer only if the field is still null; it returns null in
        /// that case, so ?? falls back to the stored one. A thread that loses the race discards its
        /// printer and returns the winner's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Db2PrettyPrinter Instance => instance ?? Interlocked.CompareExchange(ref instance, new Db2PrettyPrinter(), null) ?? instance;

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does nothing if Instance has never been read.
            if (instance != null)
            {
                instance.ResetSetup();
            }
        }
        static Db2PrettyPrinter instance;
    }
}
