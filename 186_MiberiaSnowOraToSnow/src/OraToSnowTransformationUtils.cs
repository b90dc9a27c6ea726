/*
 * Helpers for the "Ora->Snow" conversion: identifier and support checks, reruns of the "Ora->Snow"
 * replacer over embedded SQL, and two time zone lookup tables. MustChangeIdent,
 * CheckIfNodesAreSupported and UsesInvokerRights are standalone checks that read only their
 * arguments and the context's support decorations. For a SQL node inside a procedural block,
 * TransformNodeToSnowAndAddJSStat first cuts the node's comments. It then calls
 * TransformNodeToSnow, which runs the second ApplyTransformToSnow overload, and wraps the result
 * in a JavaScript statement, or emits an empty statement with a TransformationFailed EWI. The
 * first ApplyTransformToSnow overload serves callers already inside a Snow transform and puts the
 * node reference back when the run throws. Both overloads mark their embedded context with
 * IsEmbeddedInProceduralBlock and swallow every exception.
 */
#nullable enable annotations

using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.JavaScript.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using System.Globalization;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow
{
    public static partial class OraToSnowTransformationUtils
    {
        /// <summary>
        /// Returns true only when the value starts and ends with a double quote, its second
        /// character is not a Unicode decimal digit, and the unquoted name passes both checks
        /// below. Any other value returns false. Example: "\"abc\"" has 'a' at index 1 and yields
        /// abc, so the result is true when abc is not reserved and is alphanumeric. "\"1ab\"" fails
        /// at once because '1' is a DecimalDigitNumber. Plain abc is false because it has no
        /// quotes.
        /// </summary>
        public static bool MustChangeIdent(string identValue)
        {
            // The && chain evaluates left to right, so the index 1 read happens only after both
            // quote tests pass. The digit test goes by Unicode category, so decimal digits from
            // any script count, not only 0 to 9.
            if (identValue.StartsWith("\"") && identValue.EndsWith("\"") && char.GetUnicodeCategory(identValue[1]) != UnicodeCategory.DecimalDigitNumber)
            {
                // Trim strips every leading and trailing double quote, not just one pair. For
                // example, "\"\"ab\"\"" becomes ab, and only ab goes through the checks below.
                string identName = identValue.Trim('"');
                // The keyword test runs on the unquoted name. Any name the keyword table reports
                // as reserved makes the method return false, whatever its characters.
                bool isReservedKeyword = SnowflakeReservedKeywords.Instance.IsReservedKeyword(identName);
                // Which characters count is decided entirely by
                // CommonUtils.ContainsOnlyAlphaNumericCharacters. A name that contains any
                // character that helper rejects makes the result false.
                bool containsOnlyAlphaNumericCharacters = CommonUtils.ContainsOnlyAlphaNumericCharacters(identName);
                // Both conditions must hold: the name must not be reserved and it must pass the
                // character check.
                return !isReservedKeyword && containsOnlyAlphaNumericCharacters;
            }

            // This is also reached for a value quoted on one side only, such as "\"abc", and for
            // one whose first inner character is a digit.
            return false;
        }
        /// <summary>
        /// Walks the nodes in list order and answers whether every one carries a supported
        /// decoration for the current item. The walk stops at the first node that does not.
        /// </summary>
        public static bool CheckIfNodesAreSupported(List<ICompound> nodes, OraToSnowContext ctx)
        {
            // The flag starts true, so an empty list is reported as supported.
            bool isSupported = true;

            foreach (var node in nodes)
            {
                // The decoration lookup takes both the node and ctx.ItemInstance, so the answer
                // depends on which item the context currently points at.
                if (!OraDecorations.GetDecorationSupported(node, ctx.ItemInstance))
                {
                    isSupported = false;
                    // Leaving at the first unsupported node means later nodes are never queried.
                    // The result is the same, because one failure is enough to return false.
                    break;
                }
            }

            // True only if no node failed; this includes the case of no nodes at all.
            return isSupported;
        }

        /// <summary>
        /// With a null sequence, the ?. yields a null bool?, and null == true is false, so the
        /// method returns false. The method returns true when any OraPlInvokerRightsClause in the
        /// sequence has Keyword.Current_User. Other keywords, or no such clause, give false.
        /// </summary>
        public static bool UsesInvokerRights(IEnumerable<ISqlRoutineCharacteristic>? characteristics)
        {
            // Check whether a routine was defined with AUTHID DEFINER (rights of definer) or AUTHID CURRENT_USER (rights of invoker).
            return characteristics?.OfType<OraPlInvokerRightsClause>().Any(clause => clause.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Current_User) == true;
        }

        /// <summary>
        /// Converts one embedded SQL node and always returns something to put in the output. On
        /// success this is a JavaScript statement built from the converted node, its embedded
        /// context and the comments cut from it. On failure it is an empty statement carrying a
        /// TransformationFailed EWI.
        /// </summary>
        public static ICompound TransformNodeToSnowAndAddJSStat(SqlCompound node, OraToJsContext ctx)
        {
            // Comments are removed from the node, including embedded ones
            // (EmbeddedCommentsBehavior.All), before the transform runs. Because node is passed by
            // ref, the call can replace it, and the stripped node is the one transformed below.
            // The removed comments are kept in commentsDict and handed to the statement builder on
            // success.
            var commentsDict = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            // embedCtx is the context the replacer ran with. Here it is non-null only if the
            // transform did not throw.
            var snowNode = TransformNodeToSnow(node, ctx, out OraEmbeddedStatementContext? embedCtx);
            // Both values are checked. The context can be set while snowNode is still null, which
            // happens when the transform's result was not a SqlCompound.
            if (snowNode != null && embedCtx != null)
            {
                // The converted node is wrapped using the same embedded context the transform
                // filled in, together with the cut comments.
                return OraToJsTransformationUtils.AddJsStatementCheckingParameters(snowNode, embedCtx, commentsDict);
            }
            // The three values gathered here become the EWI message arguments, in order: the
            // runtime type name of ctx.Parent, the line where ctx.LocationService places that
            // parent, and the name of the current item.
            var parentName = ctx.Parent.GetType().ToString();
            int line = ctx.LocationService.GetLocation(ctx.Parent, ctx).Line;
            // The current item's SourceInstance is read as a RepositoryItemBuilder to get its
            // Name.
            string nodeName = ((RepositoryItemBuilder)ctx.CurrentItem.SourceInstance).Name;
            // The statement is generated from the comment-stripped node. The comments held in
            // commentsDict are not passed on along this path.
            return ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.TransformationFailed, ctx, [parentName,line.ToString(), nodeName]);
        }

        /// <summary>
        /// Returns the converted node only when the replacer ran without throwing and left a
        /// SqlCompound at the root. In every other case it returns null. The embedded context is
        /// returned through the out parameter either way, and is null when the run threw.
        /// </summary>
        public static SqlCompound? TransformNodeToSnow(SqlCompound node, OraToJsContext ctx, out OraEmbeddedStatementContext? embeddedContext)
        {
            // The node is held as IAst so it can be passed by ref to ApplyTransformToSnow. The
            // replacer may store a different node in sqlNode, so the result is read from sqlNode
            // rather than from node.
            IAst sqlNode = node;
            ApplyTransformToSnow(ref sqlNode, ctx, out embeddedContext);
            // A null embeddedContext is how the second ApplyTransformToSnow overload reports a
            // caught exception. That case, and a non-SqlCompound result, both lead to null.
            if (sqlNode is SqlCompound sqlSnowNode && embeddedContext is not null)
            {
                return sqlSnowNode; 
            }
            return null;
        }

        /// <summary>
        /// Decorates resultNode with DbModifierObjectVersioningNotSupported, placed above it, when
        /// sourceNode holds an edition option anywhere beneath it. Otherwise it does nothing. The
        /// check reads the source node while the decoration goes on the result node.
        /// </summary>
        public static void AddObjectVersioningWarning(ICompound sourceNode, ICompound resultNode, ToSnowContext ctx)
        {
            // HasObjectVersioningModifier searches every descendant compound for an
            // OraEditionOption. An ICompound that is not a Compound always answers false, so no
            // EWI is added for it.
            if (HasObjectVersioningModifier(sourceNode))
                ctx.EwiProcessor.AddEwiDecoration(resultNode, ctx, IssueName.DbModifierObjectVersioningNotSupported, CommentPos.Above);
        }

        /// <summary>Whether the node carries an EDITIONABLE/NONEDITIONABLE (or EDITIONING) option.</summary>
        private static bool HasObjectVersioningModifier(ICompound node)
            => node is Compound compound && compound.DescendentCompounds().OfType<OraEditionOption>().Any();

        /// <summary>
        /// Runs the Oracle-to-Snowflake replacer over a copied node from inside a Snowflake transform,
        /// in an embedded context that shares the names, schemas and symbols of <paramref name="ctx"/>
        /// and reports through <paramref name="ewiProcessor"/>; <paramref name="source"/> is the node the
        /// copy was made from. When the transform fails the node is left as it was.
        /// </summary>
        internal static void ApplyTransformToSnow(ref IAst ast, OraToSnowContext ctx, IEwiProcessor ewiProcessor, Miberia.Assessment.AssessmentMode.Interfaces.ILocationService locationService, ICompound source)
        {
            // This saves the reference that ast holds before the run, so the catch block can put
            // it back. Only the reference is restored; nothing inside the object is reset.
            var original = ast;
            try
            {
                // The replacer is fetched from the outer context's visitors under the key
                // "Ora->Snow", typed for OraEmbeddedStatementContext, with pre-order traversal, so
                // each parent node is visited before its children.
                var transformReplacer = ctx.TransformationVisitors.GetReplacer<OraEmbeddedStatementContext>("Ora->Snow", Zenletia.Common.Visitor.Traversal.PreOrder);
                // This context carries fewer settings than the one built by the other overload:
                // the custom names, visitors, item, symbol resolver, file locator and UDF target.
                // EWIs and locations go through the ewiProcessor and locationService arguments
                // rather than through ctx. The ExceptionHandler comes from ctx.
                var embeddedContext = new OraEmbeddedStatementContext(ewiProcessor, locationService, ctx.ExceptionHandler)
                {
                    CustomSchemaName = ctx.CustomSchemaName,
                    CustomDatabaseName = ctx.CustomDatabaseName,
                    TransformationVisitors = ctx.TransformationVisitors,
                    ItemInstance = ctx.ItemInstance,
                    SymbolResolver = ctx.SymbolResolver,
                    CurrentFileLocator = ctx.CurrentFileLocator,
                    UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation,
                    IsEmbeddedInProceduralBlock = true,
                };
                // The replacer receives both the new embedded context and the outer ctx. Because
                // ast is passed by ref, the root node may be replaced.
                transformReplacer.Execute(ref ast, embeddedContext, ctx);
            }
            catch (Exception)
            {
                // Any exception from fetching the replacer, building the context or running it
                // ends here. The caller sees the original reference and gets no error, and nothing
                // is reported from this method.
                ast = original;
            }
        }

        /// <summary>
        /// Runs the same "Ora-&gt;Snow" replacer for the JavaScript path. On success
        /// embeddedContext holds the context that was used. If anything throws, embeddedContext is
        /// null. Unlike the first overload, ast is not reset on failure, so callers such as
        /// TransformNodeToSnow must treat a null context as the failure signal.
        /// </summary>
        internal static void ApplyTransformToSnow(ref IAst ast, OraToJsContext oraToJs, out OraEmbeddedStatementContext? embeddedContext)
        {
            try
            {
                // This is the same replacer key and traversal as the first overload, so both paths
                // run the same "Ora->Snow" visitors.
                var transformReplacer = oraToJs.TransformationVisitors.GetReplacer<OraEmbeddedStatementContext>("Ora->Snow", Zenletia.Common.Visitor.Traversal.PreOrder);
                // ItemInstance is read as a RepositoryItemBuilder so that its Origin can be given
                // as ContextSource. The cast throws if the item is another type, and that
                // exception also lands in the catch block.
                var storeItem = (RepositoryItemBuilder)oraToJs.ItemInstance;

                // Most settings are copied from the outer context. Five are new for each call:
                // CurrentSelect, ShouldNlssortBeConverted, Bindings, BindingNameToIndexMapping,
                // and the context itself. State gathered in those five during this run does not
                // leak into the outer context or into other runs. The binding map compares names
                // with StringComparer.OrdinalIgnoreCase, so "P1" and "p1" share one entry.
                // ProcedureOrFunctionName comes from OriginalProcedureOrFunctionName, and
                // oraToJs.EwiManager is given as the EWI sink.
                embeddedContext = new OraEmbeddedStatementContext(oraToJs.EwiManager, oraToJs.LocationService, oraToJs.ExceptionHandler)
                {
                    CustomSchemaName = oraToJs.CustomSchemaName,
                    CustomDatabaseName = oraToJs.CustomDatabaseName,
                    TransformationVisitors = oraToJs.TransformationVisitors,
                    ItemInstance = oraToJs.ItemInstance,
                    SymbolResolver = oraToJs.SymbolResolver,
                    CurrentSelect = new(),
                    UdfManager = oraToJs.UdfManager,
                    ShouldTransformSynonyms = oraToJs.ShouldTransformSynonyms,
                    ShouldNlssortBeConverted = new(),
                    CodeModelWriter = oraToJs.CodeModelWriter,
                    HasExec = oraToJs.HasExec,
                    Logger = oraToJs.Logger,
                    ContextSource = (IAstSource)storeItem.Origin,
                    PartitionKey = oraToJs.PartitionKey,
                    InputPath = oraToJs.InputPath,
                    CurrentFileName = oraToJs.CurrentFileName,
                    CurrentFileType = oraToJs.CurrentFileType,
                    CurrentFileLocator = oraToJs.CurrentFileLocator,
                    Bindings = new(),
                    BindingNameToIndexMapping = new(StringComparer.OrdinalIgnoreCase),
                    PackagesAsSchemas = oraToJs.PackagesAsSchemas,
                    UserDefinedFunctionTargetTransformation = oraToJs.UserDefinedFunctionTargetTransformation,
                    PackageConstantDictionary = oraToJs.PackageConstantDictionary,
                    CurrentPackageName = oraToJs.CurrentPackageName,
                    ProcedureOrFunctionName = oraToJs.OriginalProcedureOrFunctionName,
                    CurrentImplicitSchema = oraToJs.CurrentImplicitSchema,
                    CodeUnitInformationHierarchy = oraToJs.CodeUnitInformationHierarchy,
                    IsEmbeddedInProceduralBlock = true,
                    TopLevelsInformation = oraToJs.TopLevelsInformation,
                    AssessmentSetup = oraToJs.AssessmentSetup
                };

                // The outer JavaScript context is passed along with the embedded one. The root in
                // ast may be replaced by the run.
                transformReplacer.Execute(ref ast, embeddedContext, oraToJs);

                // The EWI printing pass runs only after the transform, so it walks the converted
                // tree. It takes ast by ref and so may change the root again.
                var printEwisTraversal = new EwisReporterPrinter(oraToJs, true);
                // If this pass throws, the catch block still clears embeddedContext, even though
                // the transform itself finished.
                printEwisTraversal.ReportPrintEwis(ref ast);
            }
            catch (Exception)
            {
                // Null here is what makes TransformNodeToSnow return null, which in turn makes
                // TransformNodeToSnowAndAddJSStat emit the TransformationFailed EWI.
                embeddedContext = null;
            }
        }

        /// <summary>
        /// Maps whole-hour positive offsets, from "+00:00" to "+13:00", to Etc zone names that use
        /// the same digit with a minus sign. Example: "+05:00" gives "Etc/GMT-5". Under the IANA
        /// Etc naming rule the sign is inverted, so Etc/GMT-5 is five hours ahead of UTC, which
        /// matches the offset. Keys must match exactly under the default case-sensitive comparer.
        /// Negative offsets, half-hour offsets such as "+05:30", and forms such as "+5:00" have no
        /// entry.
        /// </summary>
        public static Dictionary<string, string> UtcMapping { get; } = new Dictionary<string, string>
        {
            {"+00:00","Etc/GMT-0"},
            {"+01:00","Etc/GMT-1"},
            {"+02:00","Etc/GMT-2"},
            {"+03:00","Etc/GMT-3"},
            {"+04:00","Etc/GMT-4"},
            {"+05:00","Etc/GMT-5"},
            {"+06:00","Etc/GMT-6"},
            {"+07:00","Etc/GMT-7"},
            {"+08:00","Etc/GMT-8"},
            {"+09:00","Etc/GMT-9"},
            {"+10:00","Etc/GMT-10"},
            {"+11:00","Etc/GMT-11"},
            {"+12:00","Etc/GMT-12"},
            {"+13:00","Etc/GMT-13"},
        };

        /// <summary>
        /// Each entry maps a zone name to the same string, so a lookup either returns its input
        /// unchanged or finds nothing. The table therefore works as a set of accepted names: IANA
        /// region names plus older aliases and abbreviations such as "US/Eastern", "GB" and
        /// "EST5EDT". Matching uses the default ordinal, case-sensitive comparer, so "europe/paris"
        /// is not found. The dictionary is a public mutable instance created once with the type's
        /// static state and shared by all callers.
        /// </summary>
        public static Dictionary<string, string> TimezoneNameMapping { get; } = new Dictionary<string, string>
        {
            {"Africa/Accra","Africa/Accra"},
            {"Africa/Algiers","Africa/Algiers"},
            {"Africa/Bissau","Africa/Bissau"},
            {"Africa/Cairo","Africa/Cairo"},
            {"Africa/Casablanca","Africa/Casablanca"},
            {"Africa/Ceuta","Africa/Ceuta"},
            {"Africa/El_Aaiun","Africa/El_Aaiun"},
            {"Africa/Khartoum","Africa/Khartoum"},
            {"Africa/Monrovia","Africa/Monrovia"},
            {"Africa/Ndjamena","Africa/Ndjamena"},
            {"Africa/Sao_Tome","Africa/Sao_Tome"},
            {"Africa/Tripoli","Africa/Tripoli"},
            {"Africa/Tunis","Africa/Tunis"},
            {"Africa/Windhoek","Africa/Windhoek"},
            {"America/Adak","America/Adak"},
            {"America/Anchorage","America/Anchorage"},
            {"America/Araguaina","America/Araguaina"},
            {"America/Argentina/Buenos_Aires","America/Argentina/Buenos_Aires"},
            {"America/Argentina/Catamarca","America/Argentina/Catamarca"},
            {"America/Argentina/Cordoba","America/Argentina/Cordoba"},
            {"America/Argentina/Jujuy","America/Argentina/Jujuy"},
            {"America/Argentina/La_Rioja","America/Argentina/La_Rioja"},
            {"America/Argentina/Mendoza","America/Argentina/Mendoza"},
            {"America/Argentina/Rio_Gallegos","America/Argentina/Rio_Gallegos"},
            {"America/Argentina/Salta","America/Argentina/Salta"},
            {"America/Argentina/San_Juan","America/Argentina/San_Juan"},
            {"America/Argentina/San_Luis","America/Argentina/San_Luis"},
            {"America/Argentina/Tucuman","America/Argentina/Tucuman"},
            {"America/Argentina/Ushuaia","America/Argentina/Ushuaia"},
            {"America/Asuncion","America/Asuncion"},
            {"America/Atikokan","America/Atikokan"},
            {"America/Bahia","America/Bahia"},
            {"America/Barbados","America/Barbados"},
            {"America/Belem","America/Belem"},
            {"America/Belize","America/Belize"},
            {"America/Blanc-Sablon","America/Blanc-Sablon"},
            {"America/Boa_Vista","America/Boa_Vista"},
            {"America/Bogota","America/Bogota"},
            {"America/Boise","America/Boise"},
            {"America/Cambridge_Bay","America/Cambridge_Bay"},
            {"America/Campo_Grande","America/Campo_Grande"},
            {"America/Cancun","America/Cancun"},
            {"America/Caracas","America/Caracas"},
            {"America/Cayenne","America/Cayenne"},
            {"America/Chicago","America/Chicago"},
            {"America/Chihuahua","America/Chihuahua"},
            {"America/Costa_Rica","America/Costa_Rica"},
            {"America/Cuiaba","America/Cuiaba"},
            {"America/Danmarkshavn","America/Danmarkshavn"},
            {"America/Dawson","America/Dawson"},
            {"America/Dawson_Creek","America/Dawson_Creek"},
            {"America/Denver","America/Denver"},
            {"America/Detroit","America/Detroit"},
            {"America/Edmonton","America/Edmonton"},
            {"America/Eirunepe","America/Eirunepe"},
            {"America/El_Salvador","America/El_Salvador"},
            {"America/Fortaleza","America/Fortaleza"},
            {"America/Glace_Bay","America/Glace_Bay"},
            {"America/Goose_Bay","America/Goose_Bay"},
            {"America/Grand_Turk","America/Grand_Turk"},
            {"America/Guatemala","America/Guatemala"},
            {"America/Guayaquil","America/Guayaquil"},
            {"America/Guyana","America/Guyana"},
            {"America/Halifax","America/Halifax"},
            {"America/Havana","America/Havana"},
            {"America/Hermosillo","America/Hermosillo"},
            {"America/Indiana/Indianapolis","America/Indiana/Indianapolis"},
            {"America/Indiana/Knox","America/Indiana/Knox"},
            {"America/Indiana/Marengo","America/Indiana/Marengo"},
            {"America/Indiana/Petersburg","America/Indiana/Petersburg"},
            {"America/Indiana/Tell_City","America/Indiana/Tell_City"},
            {"America/Indiana/Vevay","America/Indiana/Vevay"},
            {"America/Indiana/Vincennes","America/Indiana/Vincennes"},
            {"America/Indiana/Winamac","America/Indiana/Winamac"},
            {"America/Inuvik","America/Inuvik"},
            {"America/Iqaluit","America/Iqaluit"},
            {"America/Jamaica","America/Jamaica"},
            {"America/Juneau","America/Juneau"},
            {"America/Kentucky/Louisville","America/Kentucky/Louisville"},
            {"America/Kentucky/Monticello","America/Kentucky/Monticello"},
            {"America/La_Paz","America/La_Paz"},
            {"America/Lima","America/Lima"},
            {"America/Los_Angeles","America/Los_Angeles"},
            {"America/Maceio","America/Maceio"},
            {"America/Managua","America/Managua"},
            {"America/Manaus","America/Manaus"},
            {"America/Martinique","America/Martinique"},
            {"America/Mazatlan","America/Mazatlan"},
            {"America/Menominee","America/Menominee"},
            {"America/Merida","America/Merida"},
            {"America/Mexico_City","America/Mexico_City"},
            {"America/Miquelon","America/Miquelon"},
            {"America/Moncton","America/Moncton"},
            {"America/Monterrey","America/Monterrey"},
            {"America/Montevideo","America/Montevideo"},
            {"America/Nassau","America/Nassau"},
            {"America/New_York","America/New_York"},
            {"America/Nipigon","America/Nipigon"},
            {"America/Nome","America/Nome"},
            {"America/Noronha","America/Noronha"},
            {"America/North_Dakota/Center","America/North_Dakota/Center"},
            {"America/North_Dakota/New_Salem","America/North_Dakota/New_Salem"},
            {"America/Panama","America/Panama"},
            {"America/Pangnirtung","America/Pangnirtung"},
            {"America/Paramaribo","America/Paramaribo"},
            {"America/Phoenix","America/Phoenix"},
            {"America/Port-au-Prince","America/Port-au-Prince"},
            {"America/Porto_Velho","America/Porto_Velho"},
            {"America/Puerto_Rico","America/Puerto_Rico"},
            {"America/Rainy_River","America/Rainy_River"},
            {"America/Rankin_Inlet","America/Rankin_Inlet"},
            {"America/Recife","America/Recife"},
            {"America/Regina","America/Regina"},
            {"America/Resolute","America/Resolute"},
            {"America/Rio_Branco","America/Rio_Branco"},
            {"America/Santiago","America/Santiago"},
            {"America/Santo_Domingo","America/Santo_Domingo"},
            {"America/Sao_Paulo","America/Sao_Paulo"},
            {"America/Scoresbysund","America/Scoresbysund"},
            {"America/St_Johns","America/St_Johns"},
            {"America/Swift_Current","America/Swift_Current"},
            {"America/Tegucigalpa","America/Tegucigalpa"},
            {"America/Thule","America/Thule"},
            {"America/Thunder_Bay","America/Thunder_Bay"},
            {"America/Tijuana","America/Tijuana"},
            {"America/Vancouver","America/Vancouver"},
            {"America/Whitehorse","America/Whitehorse"},
            {"America/Winnipeg","America/Winnipeg"},
            {"America/Yakutat","America/Yakutat"},
            {"America/Yellowknife","America/Yellowknife"},
            {"Antarctica/Casey","Antarctica/Casey"},
            {"Antarctica/Davis","Antarctica/Davis"},
            {"Antarctica/DumontDUrville","Antarctica/DumontDUrville"},
            {"Antarctica/Mawson","Antarctica/Mawson"},
            {"Antarctica/Palmer","Antarctica/Palmer"},
            {"Antarctica/Syowa","Antarctica/Syowa"},
            {"Asia/Almaty","Asia/Almaty"},
            {"Asia/Amman","Asia/Amman"},
            {"Asia/Anadyr","Asia/Anadyr"},
            {"Asia/Aqtau","Asia/Aqtau"},
            {"Asia/Aqtobe","Asia/Aqtobe"},
            {"Asia/Ashgabat","Asia/Ashgabat"},
            {"Asia/Baghdad","Asia/Baghdad"},
            {"Asia/Baku","Asia/Baku"},
            {"Asia/Beirut","Asia/Beirut"},
            {"Asia/Bishkek","Asia/Bishkek"},
            {"Asia/Brunei","Asia/Brunei"},
            {"Asia/Choibalsan","Asia/Choibalsan"},
            {"Asia/Colombo","Asia/Colombo"},
            {"Asia/Damascus","Asia/Damascus"},
            {"Asia/Dhaka","Asia/Dhaka"},
            {"Asia/Dili","Asia/Dili"},
            {"Asia/Dubai","Asia/Dubai"},
            {"Asia/Dushanbe","Asia/Dushanbe"},
            {"Asia/Gaza","Asia/Gaza"},
            {"Asia/Ho_Chi_Minh","Asia/Ho_Chi_Minh"},
            {"Asia/Hong_Kong","Asia/Hong_Kong"},
            {"Asia/Hovd","Asia/Hovd"},
            {"Asia/Irkutsk","Asia/Irkutsk"},
            {"Asia/Jakarta","Asia/Jakarta"},
            {"Asia/Jayapura","Asia/Jayapura"},
            {"Asia/Jerusalem","Asia/Jerusalem"},
            {"Asia/Kabul","Asia/Kabul"},
            {"Asia/Kamchatka","Asia/Kamchatka"},
            {"Asia/Karachi","Asia/Karachi"},
            {"Asia/Kathmandu","Asia/Kathmandu"},
            {"Asia/Kolkata","Asia/Kolkata"},
            {"Asia/Krasnoyarsk","Asia/Krasnoyarsk"},
            {"Asia/Kuala_Lumpur","Asia/Kuala_Lumpur"},
            {"Asia/Kuching","Asia/Kuching"},
            {"Asia/Macau","Asia/Macau"},
            {"Asia/Magadan","Asia/Magadan"},
            {"Asia/Makassar","Asia/Makassar"},
            {"Asia/Manila","Asia/Manila"},
            {"Asia/Nicosia","Asia/Nicosia"},
            {"Asia/Novosibirsk","Asia/Novosibirsk"},
            {"Asia/Omsk","Asia/Omsk"},
            {"Asia/Oral","Asia/Oral"},
            {"Asia/Pontianak","Asia/Pontianak"},
            {"Asia/Pyongyang","Asia/Pyongyang"},
            {"Asia/Qatar","Asia/Qatar"},
            {"Asia/Qyzylorda","Asia/Qyzylorda"},
            {"Asia/Sakhalin","Asia/Sakhalin"},
            {"Asia/Samarkand","Asia/Samarkand"},
            {"Asia/Seoul","Asia/Seoul"},
            {"Asia/Shanghai","Asia/Shanghai"},
            {"Asia/Singapore","Asia/Singapore"},
            {"Asia/Taipei","Asia/Taipei"},
            {"Asia/Tashkent","Asia/Tashkent"},
            {"Asia/Tbilisi","Asia/Tbilisi"},
            {"Asia/Tehran","Asia/Tehran"},
            {"Asia/Thimphu","Asia/Thimphu"},
            {"Asia/Tokyo","Asia/Tokyo"},
            {"Asia/Urumqi","Asia/Urumqi"},
            {"Asia/Vladivostok","Asia/Vladivostok"},
            {"Asia/Yakutsk","Asia/Yakutsk"},
            {"Asia/Yerevan","Asia/Yerevan"},
            {"Atlantic/Azores","Atlantic/Azores"},
            {"Atlantic/Bermuda","Atlantic/Bermuda"},
            {"Atlantic/Canary","Atlantic/Canary"},
            {"Atlantic/Cape_Verde","Atlantic/Cape_Verde"},
            {"Atlantic/Faroe","Atlantic/Faroe"},
            {"Atlantic/Madeira","Atlantic/Madeira"},
            {"Atlantic/Reykjavik","Atlantic/Reykjavik"},
            {"Atlantic/South_Georgia","Atlantic/South_Georgia"},
            {"Atlantic/Stanley","Atlantic/Stanley"},
            {"Australia/Adelaide","Australia/Adelaide"},
            {"Australia/Brisbane","Australia/Brisbane"},
            {"Australia/Broken_Hill","Australia/Broken_Hill"},
            {"Australia/Darwin","Australia/Darwin"},
            {"Australia/Eucla","Australia/Eucla"},
            {"Australia/Hobart","Australia/Hobart"},
            {"Australia/Lindeman","Australia/Lindeman"},
            {"Australia/Lord_Howe","Australia/Lord_Howe"},
            {"Australia/Melbourne","Australia/Melbourne"},
            {"Australia/Perth","Australia/Perth"},
            {"Australia/Sydney","Australia/Sydney"},
            {"Europe/Amsterdam","Europe/Amsterdam"},
            {"Europe/Andorra","Europe/Andorra"},
            {"Europe/Athens","Europe/Athens"},
            {"Europe/Berlin","Europe/Berlin"},
            {"Europe/Brussels","Europe/Brussels"},
            {"Europe/Bucharest","Europe/Bucharest"},
            {"Europe/Budapest","Europe/Budapest"},
            {"Europe/Chisinau","Europe/Chisinau"},
            {"Europe/Copenhagen","Europe/Copenhagen"},
            {"Europe/Dublin","Europe/Dublin"},
            {"Europe/Gibraltar","Europe/Gibraltar"},
            {"Europe/Helsinki","Europe/Helsinki"},
            {"Europe/Istanbul","Europe/Istanbul"},
            {"Europe/Kaliningrad","Europe/Kaliningrad"},
            {"Europe/Kiev","Europe/Kiev"},
            {"Europe/Lisbon","Europe/Lisbon"},
            {"Europe/Luxembourg","Europe/Luxembourg"},
            {"Europe/Madrid","Europe/Madrid"},
            {"Europe/Malta","Europe/Malta"},
            {"Europe/Minsk","Europe/Minsk"},
            {"Europe/Monaco","Europe/Monaco"},
            {"Europe/Moscow","Europe/Moscow"},
            {"Europe/Oslo","Europe/Oslo"},
            {"Europe/Paris","Europe/Paris"},
            {"Europe/Prague","Europe/Prague"},
            {"Europe/Riga","Europe/Riga"},
            {"Europe/Samara","Europe/Samara"},
            {"Europe/Simferopol","Europe/Simferopol"},
            {"Europe/Sofia","Europe/Sofia"},
            {"Europe/Stockholm","Europe/Stockholm"},
            {"Europe/Tallinn","Europe/Tallinn"},
            {"Europe/Tirane","Europe/Tirane"},
            {"Europe/Uzhgorod","Europe/Uzhgorod"},
            {"Europe/Vienna","Europe/Vienna"},
            {"Europe/Vilnius","Europe/Vilnius"},
            {"Europe/Volgograd","Europe/Volgograd"},
            {"Europe/Warsaw","Europe/Warsaw"},
            {"Europe/Zaporozhye","Europe/Zaporozhye"},
            {"Indian/Chagos","Indian/Chagos"},
            {"Indian/Christmas","Indian/Christmas"},
            {"Indian/Cocos","Indian/Cocos"},
            {"Indian/Kerguelen","Indian/Kerguelen"},
            {"Indian/Mahe","Indian/Mahe"},
            {"Indian/Maldives","Indian/Maldives"},
            {"Indian/Mauritius","Indian/Mauritius"},
            {"Indian/Reunion","Indian/Reunion"},
            {"Pacific/Apia","Pacific/Apia"},
            {"Pacific/Auckland","Pacific/Auckland"},
            {"Pacific/Chatham","Pacific/Chatham"},
            {"Pacific/Easter","Pacific/Easter"},
            {"Pacific/Efate","Pacific/Efate"},
            {"Pacific/Enderbury","Pacific/Enderbury"},
            {"Pacific/Fakaofo","Pacific/Fakaofo"},
            {"Pacific/Fiji","Pacific/Fiji"},
            {"Pacific/Galapagos","Pacific/Galapagos"},
            {"Pacific/Gambier","Pacific/Gambier"},
            {"Pacific/Guadalcanal","Pacific/Guadalcanal"},
            {"Pacific/Guam","Pacific/Guam"},
            {"Pacific/Honolulu","Pacific/Honolulu"},
            {"Pacific/Kiritimati","Pacific/Kiritimati"},
            {"Pacific/Kosrae","Pacific/Kosrae"},
            {"Pacific/Kwajalein","Pacific/Kwajalein"},
            {"Pacific/Majuro","Pacific/Majuro"},
            {"Pacific/Marquesas","Pacific/Marquesas"},
            {"Pacific/Nauru","Pacific/Nauru"},
            {"Pacific/Niue","Pacific/Niue"},
            {"Pacific/Norfolk","Pacific/Norfolk"},
            {"Pacific/Noumea","Pacific/Noumea"},
            {"Pacific/Pago_Pago","Pacific/Pago_Pago"},
            {"Pacific/Palau","Pacific/Palau"},
            {"Pacific/Pitcairn","Pacific/Pitcairn"},
            {"Pacific/Rarotonga","Pacific/Rarotonga"},
            {"Pacific/Tahiti","Pacific/Tahiti"},
            {"Pacific/Tarawa","Pacific/Tarawa"},
            {"Pacific/Tongatapu","Pacific/Tongatapu"},
            {"Pacific/Wake","Pacific/Wake"},
            {"Pacific/Wallis","Pacific/Wallis"},
            {"Africa/Abidjan","Africa/Abidjan"},
            {"Africa/Addis_Ababa","Africa/Addis_Ababa"},
            {"Africa/Asmara","Africa/Asmara"},
            {"Africa/Asmera","Africa/Asmera"},
            {"Africa/Bamako","Africa/Bamako"},
            {"Africa/Bangui","Africa/Bangui"},
            {"Africa/Banjul","Africa/Banjul"},
            {"Africa/Blantyre","Africa/Blantyre"},
            {"Africa/Brazzaville","Africa/Brazzaville"},
            {"Africa/Bujumbura","Africa/Bujumbura"},
            {"Africa/Conakry","Africa/Conakry"},
            {"Africa/Dakar","Africa/Dakar"},
            {"Africa/Dar_es_Salaam","Africa/Dar_es_Salaam"},
            {"Africa/Djibouti","Africa/Djibouti"},
            {"Africa/Freetown","Africa/Freetown"},
            {"Africa/Gaborone","Africa/Gaborone"},
            {"Africa/Harare","Africa/Harare"},
            {"Africa/Johannesburg","Africa/Johannesburg"},
            {"Africa/Kampala","Africa/Kampala"},
            {"Africa/Kigali","Africa/Kigali"},
            {"Africa/Kinshasa","Africa/Kinshasa"},
            {"Africa/Lagos","Africa/Lagos"},
            {"Africa/Libreville","Africa/Libreville"},
            {"Africa/Lome","Africa/Lome"},
            {"Africa/Luanda","Africa/Luanda"},
            {"Africa/Lubumbashi","Africa/Lubumbashi"},
            {"Africa/Lusaka","Africa/Lusaka"},
            {"Africa/Malabo","Africa/Malabo"},
            {"Africa/Maputo","Africa/Maputo"},
            {"Africa/Maseru","Africa/Maseru"},
            {"Africa/Mbabane","Africa/Mbabane"},
            {"Africa/Mogadishu","Africa/Mogadishu"},
            {"Africa/Nairobi","Africa/Nairobi"},
            {"Africa/Niamey","Africa/Niamey"},
            {"Africa/Nouakchott","Africa/Nouakchott"},
            {"Africa/Ouagadougou","Africa/Ouagadougou"},
            {"Africa/Porto-Novo","Africa/Porto-Novo"},
            {"Africa/Timbuktu","Africa/Timbuktu"},
            {"America/Anguilla","America/Anguilla"},
            {"America/Antigua","America/Antigua"},
            {"America/Argentina/ComodRivadavia","America/Argentina/ComodRivadavia"},
            {"America/Aruba","America/Aruba"},
            {"America/Atka","America/Atka"},
            {"America/Buenos_Aires","America/Buenos_Aires"},
            {"America/Catamarca","America/Catamarca"},
            {"America/Cayman","America/Cayman"},
            {"America/Coral_Harbour","America/Coral_Harbour"},
            {"America/Cordoba","America/Cordoba"},
            {"America/Curacao","America/Curacao"},
            {"America/Dominica","America/Dominica"},
            {"America/Ensenada","America/Ensenada"},
            {"America/Fort_Wayne","America/Fort_Wayne"},
            {"America/Godthab","America/Godthab"},
            {"America/Grenada","America/Grenada"},
            {"America/Guadeloupe","America/Guadeloupe"},
            {"America/Indianapolis","America/Indianapolis"},
            {"America/Jujuy","America/Jujuy"},
            {"America/Knox_IN","America/Knox_IN"},
            {"America/Louisville","America/Louisville"},
            {"America/Marigot","America/Marigot"},
            {"America/Mendoza","America/Mendoza"},
            {"America/Montreal","America/Montreal"},
            {"America/Montserrat","America/Montserrat"},
            {"America/Port_of_Spain","America/Port_of_Spain"},
            {"America/Porto_Acre","America/Porto_Acre"},
            {"America/Rosario","America/Rosario"},
            {"America/Shiprock","America/Shiprock"},
            {"America/St_Barthelemy","America/St_Barthelemy"},
            {"America/St_Kitts","America/St_Kitts"},
            {"America/St_Lucia","America/St_Lucia"},
            {"America/St_Thomas","America/St_Thomas"},
            {"America/St_Vincent","America/St_Vincent"},
            {"America/Tortola","America/Tortola"},
            {"America/Virgin","America/Virgin"},
            {"Antarctica/McMurdo","Antarctica/McMurdo"},
            {"Antarctica/South_Pole","Antarctica/South_Pole"},
            {"Arctic/Longyearbyen","Arctic/Longyearbyen"},
            {"Asia/Aden","Asia/Aden"},
            {"Asia/Ashkhabad","Asia/Ashkhabad"},
            {"Asia/Bahrain","Asia/Bahrain"},
            {"Asia/Bangkok","Asia/Bangkok"},
            {"Asia/Calcutta","Asia/Calcutta"},
            {"Asia/Chongqing","Asia/Chongqing"},
            {"Asia/Chungking","Asia/Chungking"},
            {"Asia/Dacca","Asia/Dacca"},
            {"Asia/Harbin","Asia/Harbin"},
            {"Asia/Istanbul","Asia/Istanbul"},
            {"Asia/Kashgar","Asia/Kashgar"},
            {"Asia/Katmandu","Asia/Katmandu"},
            {"Asia/Kuwait","Asia/Kuwait"},
            {"Asia/Macao","Asia/Macao"},
            {"Asia/Muscat","Asia/Muscat"},
            {"Asia/Phnom_Penh","Asia/Phnom_Penh"},
            {"Asia/Rangoon","Asia/Rangoon"},
            {"Asia/Riyadh","Asia/Riyadh"},
            {"Asia/Saigon","Asia/Saigon"},
            {"Asia/Tel_Aviv","Asia/Tel_Aviv"},
            {"Asia/Thimbu","Asia/Thimbu"},
            {"Asia/Ujung_Pandang","Asia/Ujung_Pandang"},
            {"Asia/Ulan_Bator","Asia/Ulan_Bator"},
            {"Asia/Vientiane","Asia/Vientiane"},
            {"Atlantic/Faeroe","Atlantic/Faeroe"},
            {"Atlantic/Jan_Mayen","Atlantic/Jan_Mayen"},
            {"Atlantic/St_Helena","Atlantic/St_Helena"},
            {"Australia/ACT","Australia/ACT"},
            {"Australia/Canberra","Australia/Canberra"},
            {"Australia/Currie","Australia/Currie"},
            {"Australia/LHI","Australia/LHI"},
            {"Australia/North","Australia/North"},
            {"Australia/NSW","Australia/NSW"},
            {"Australia/Queensland","Australia/Queensland"},
            {"Australia/South","Australia/South"},
            {"Australia/Tasmania","Australia/Tasmania"},
            {"Australia/Victoria","Australia/Victoria"},
            {"Australia/West","Australia/West"},
            {"Australia/Yancowinna","Australia/Yancowinna"},
            {"Brazil/Acre","Brazil/Acre"},
            {"Brazil/DeNoronha","Brazil/DeNoronha"},
            {"Brazil/East","Brazil/East"},
            {"Brazil/West","Brazil/West"},
            {"Canada/Atlantic","Canada/Atlantic"},
            {"Canada/Central","Canada/Central"},
            {"Canada/Eastern","Canada/Eastern"},
            {"Canada/Mountain","Canada/Mountain"},
            {"Canada/Newfoundland","Canada/Newfoundland"},
            {"Canada/Pacific","Canada/Pacific"},
            {"Canada/Saskatchewan","Canada/Saskatchewan"},
            {"Canada/Yukon","Canada/Yukon"},
            {"CET","CET"},
            {"Chile/Continental","Chile/Continental"},
            {"Chile/EasterIsland","Chile/EasterIsland"},
            {"CST6CDT","CST6CDT"},
            {"Cuba","Cuba"},
            {"EET","EET"},
            {"Egypt","Egypt"},
            {"Eire","Eire"},
            {"EST","EST"},
            {"EST5EDT","EST5EDT"},
            {"Etc/Greenwich","Etc/Greenwich"},
            {"Europe/Belfast","Europe/Belfast"},
            {"Europe/Belgrade","Europe/Belgrade"},
            {"Europe/Bratislava","Europe/Bratislava"},
            {"Europe/Guernsey","Europe/Guernsey"},
            {"Europe/Isle_of_Man","Europe/Isle_of_Man"},
            {"Europe/Jersey","Europe/Jersey"},
            {"Europe/Ljubljana","Europe/Ljubljana"},
            {"Europe/London","Europe/London"},
            {"Europe/Mariehamn","Europe/Mariehamn"},
            {"Europe/Nicosia","Europe/Nicosia"},
            {"Europe/Podgorica","Europe/Podgorica"},
            {"Europe/Rome","Europe/Rome"},
            {"Europe/San_Marino","Europe/San_Marino"},
            {"Europe/Sarajevo","Europe/Sarajevo"},
            {"Europe/Skopje","Europe/Skopje"},
            {"Europe/Tiraspol","Europe/Tiraspol"},
            {"Europe/Vaduz","Europe/Vaduz"},
            {"Europe/Vatican","Europe/Vatican"},
            {"Europe/Zagreb","Europe/Zagreb"},
            {"Europe/Zurich","Europe/Zurich"},
            {"GB","GB"},
            {"GB-Eire","GB-Eire"},
            {"Greenwich","Greenwich"},
            {"Hongkong","Hongkong"},
            {"HST","HST"},
            {"Iceland","Iceland"},
            {"Indian/Antananarivo","Indian/Antananarivo"},
            {"Indian/Comoro","Indian/Comoro"},
            {"Indian/Mayotte","Indian/Mayotte"},
            {"Iran","Iran"},
            {"Israel","Israel"},
            {"Jamaica","Jamaica"},
            {"Japan","Japan"},
            {"Kwajalein","Kwajalein"},
            {"Libya","Libya"},
            {"MET","MET"},
            {"Mexico/BajaNorte","Mexico/BajaNorte"},
            {"Mexico/BajaSur","Mexico/BajaSur"},
            {"Mexico/General","Mexico/General"},
            {"MST","MST"},
            {"MST7MDT","MST7MDT"},
            {"Navajo","Navajo"},
            {"NZ","NZ"},
            {"NZ-CHAT","NZ-CHAT"},
            {"Pacific/Funafuji","Pacific/Funafuji"},
            {"Pacific/Johnston","Pacific/Johnston"},
            {"Pacific/Midway","Pacific/Midway"},
            {"Pacific/Ponape","Pacific/Ponape"},
            {"Pacific/Saipan","Pacific/Saipan"},
            {"Pacific/Samoa","Pacific/Samoa"},
            {"Pacific/Truk","Pacific/Truk"},
            {"Pacific/Yap","Pacific/Yap"},
            {"Poland","Poland"},
            {"Portugal","Portugal"},
            {"PRC","PRC"},
            {"PST8PDT","PST8PDT"},
            {"ROC","ROC"},
            {"ROK","ROK"},
            {"Singapore","Singapore"},
            {"Turkey","Turkey"},
            {"US/Alaska","US/Alaska"},
            {"US/Aleutian","US/Aleutian"},
            {"US/Arizona","US/Arizona"},
            {"US/Central","US/Central"},
            {"US/East-Indiana","US/East-Indiana"},
            {"US/Eastern","US/Eastern"},
            {"US/Hawaii","US/Hawaii"},
            {"US/Indiana-Starke","US/Indiana-Starke"},
            {"US/Michigan","US/Michigan"},
            {"US/Mountain","US/Mountain"},
            {"US/Pacific","US/Pacific"},
            {"US/Samoa","US/Samoa"},
            {"UTC","UTC"},
            {"W-SU","W-SU"},
            {"WET","WET"},
        };
    }
}
