using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Single shared factory; the private constructor runs once, when this field is
        /// initialized, so the separator hooks below are registered before any caller can use
        /// Instance.
        /// </summary>
        public static readonly TdsEmit Instance = new TdsEmit();

        /// <summary>
        /// Kept out of coverage because the body only wires static hooks and has no branches to
        /// test.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private TdsEmit()
        {
            // The lambda reads Instance at call time, not now, so it is harmless that Instance is
            // still unassigned while this constructor runs. Invoking NewSeparator before the field
            // is set would pass null into Comma().
            SeparatorFactory<TdsComma>.NewSeparator = () => Instance.Comma();
            // Same deferral as for commas: each request for a TdsSemiColon separator builds a
            // fresh node through the shared instance, so separators get the same metadata as other
            // emitted nodes.
            SeparatorFactory<TdsSemiColon>.NewSeparator = () => Instance.SemiColon();
        }

        [ExcludeFromCodeCoverage]
        public TdsFLSetRecordKeyword FLSetRecordKeyword(SetRecordKeyword kind, Comments comments = default)
        {
            // Every keyword factory follows this pattern: wrap the kind and optional comments in
            // metadata tied to TdsLanguageServices.Instance, so the node is attributed to this
            // script language. When comments is omitted, the default Comments value is passed
            // through unchanged.
            return new TdsFLSetRecordKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLTrimSetRecordKeyword FLTrimSetRecordKeyword(TrimSetRecordKeyword kind, Comments comments = default)
        {
            return new TdsFLTrimSetRecordKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLDateFormKeyword FLDateFormKeyword(DateFormKeyword kind, Comments comments = default)
        {
            // The FL and ML date-form factories take the same DateFormKeyword kind but return
            // different node types, so the choice of factory, not the kind, decides which command
            // family the node belongs to.
            return new TdsFLDateFormKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLDefineKeyword FLDefineKeyword(DefineKeywords kind, Comments comments = default)
        {
            return new TdsFLDefineKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLExitKeyword FLExitKeyword(ExitKeywords kind, Comments comments = default)
        {
            // ExitKeywords also feeds ExitKeyword below; the two differ only in the node type they
            // return.
            return new TdsFLExitKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLFileDDnameKeywords FLFileDDnameKeywords(FileDDnameKeywords kind, Comments comments = default)
        {
            return new TdsFLFileDDnameKeywords(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLHighOrMediumKeyword FLHighOrMediumKeyword(HighOrMediumKeywords kind, Comments comments = default)
        {
            // Shares HighOrMediumKeywords with MLHighOrMediumKeyword; pick the factory matching
            // the surrounding command family.
            return new TdsFLHighOrMediumKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLLogOffOrQuitKeyword FLLogOffOrQuitKeyword(LogOffOrQuitKeyword kind, Comments comments = default)
        {
            return new TdsFLLogOffOrQuitKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLMsgKeyword FLMsgKeyword(MsgKeywords kind, Comments comments = default)
        {
            // MsgKeywords is likewise shared with MLMsgKeyword.
            return new TdsFLMsgKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsFLShowVersionKeywords FLShowVersionKeywords(ShowVersionKeywords kind, Comments comments = default)
        {
            return new TdsFLShowVersionKeywords(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsHeadingOrHeadKeywords HeadingOrHeadKeywords(HeadingOrHeadKeywords kind, Comments comments = default)
        {
            return new TdsHeadingOrHeadKeywords(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsOutDirOrSSystemKeywords OutDirOrSSystemKeywords(OutDirOrSSystemKeywords kind, Comments comments = default)
        {
            return new TdsOutDirOrSSystemKeywords(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLAmpCheckKeyword MLAmpCheckKeyword(AmpCheckKeywords kind, Comments comments = default)
        {
            return new TdsMLAmpCheckKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLDateFormKeyword MLDateFormKeyword(DateFormKeyword kind, Comments comments = default)
        {
            return new TdsMLDateFormKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLEnvironmentKeyword MLEnvironmentKeyword(EnvironmentOrEnvKeyword kind, Comments comments = default)
        {
            return new TdsMLEnvironmentKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLHighOrMediumKeyword MLHighOrMediumKeyword(HighOrMediumKeywords kind, Comments comments = default)
        {
            return new TdsMLHighOrMediumKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLMsgKeyword MLMsgKeyword(MsgKeywords kind, Comments comments = default)
        {
            return new TdsMLMsgKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsMLVariableKeyword MLVariableKeyword(VarOrVariableKeyword kind, Comments comments = default)
        {
            return new TdsMLVariableKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsExitKeyword ExitKeyword(ExitKeywords kind, Comments comments = default)
        {
            return new TdsExitKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }

        [ExcludeFromCodeCoverage]
        public TdsTPumpNotifyKeyword TPumpNotifyKeyword(NotifyKeywords kind, Comments comments = default)
        {
            return new TdsTPumpNotifyKeyword(kind, CreateEmitMetadata(TdsLanguageServices.Instance, comments));
        }
    }
}
