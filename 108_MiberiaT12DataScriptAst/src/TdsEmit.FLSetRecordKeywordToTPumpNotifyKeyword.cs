/*
 * Builds typed keyword nodes for the script syntax tree through one shared factory object. Each
 * factory method takes an enum value naming the keyword form and optional comments, wraps the
 * comments in emit metadata tied to TdsLanguageServices.Instance, and hands that metadata by
 * reference to the matching node constructor. Creating the singleton also registers how new comma
 * and semicolon separators are made, so separator lists for these node types depend on this class
 * being initialized first.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Static readonly initialization runs the private constructor once, on first use of the
        /// type, so the separator registrations below are in place before any caller can reach
        /// Instance.
        /// </summary>
        public static readonly TdsEmit Instance = new TdsEmit();

        /// <summary>
        /// Private, so Instance is the only object; its one job is to hook the generic separator
        /// factories up to this emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private TdsEmit()
        {
            // The lambdas read Instance when they are invoked, not when they are assigned, so they
            // work only after the field has been set; a separator created while the constructor is
            // still running would see Instance as null.
            SeparatorFactory<TdsComma>.NewSeparator = () => Instance.Comma();
            SeparatorFactory<TdsSemiColon>.NewSeparator = () => Instance.SemiColon();
        }

        /// <summary>
        /// All methods below follow the same two steps: build the metadata from the comments, then
        /// construct the node from the kind and that metadata. The returned node type is fixed by
        /// the method, not by the enum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLSetRecordKeyword FLSetRecordKeyword(SetRecordKeyword kind, Comments comments = default)
        {
            // The metadata goes into a local because a ref argument must be a variable; the
            // constructor receives that local, not a copy made at the call.
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLSetRecordKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsFLTrimSetRecordKeyword FLTrimSetRecordKeyword(TrimSetRecordKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLTrimSetRecordKeyword(kind, ref md);
        }

        /// <summary>
        /// The DateFormKeyword enum is also accepted by MLDateFormKeyword, so the same kind value
        /// can yield either node type, depending on which method the caller picks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLDateFormKeyword FLDateFormKeyword(DateFormKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLDateFormKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsFLDefineKeyword FLDefineKeyword(DefineKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLDefineKeyword(kind, ref md);
        }

        /// <summary>
        /// ExitKeywords feeds both this method and ExitKeyword further down; the two produce
        /// different node types from the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLExitKeyword FLExitKeyword(ExitKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLExitKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsFLFileDDnameKeywords FLFileDDnameKeywords(FileDDnameKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLFileDDnameKeywords(kind, ref md);
        }

        /// <summary>
        /// HighOrMediumKeywords is shared with MLHighOrMediumKeyword, in the same way as the
        /// date-form pair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLHighOrMediumKeyword FLHighOrMediumKeyword(HighOrMediumKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLHighOrMediumKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsFLLogOffOrQuitKeyword FLLogOffOrQuitKeyword(LogOffOrQuitKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLLogOffOrQuitKeyword(kind, ref md);
        }

        /// <summary>
        /// MsgKeywords is shared with MLMsgKeyword; choosing between them decides the node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLMsgKeyword FLMsgKeyword(MsgKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLMsgKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsFLShowVersionKeywords FLShowVersionKeywords(ShowVersionKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsFLShowVersionKeywords(kind, ref md);
        }

        /// <summary>
        /// Unlike the FL and ML methods, this one has no prefix, and its enum and node share the
        /// HeadingOrHeadKeywords name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHeadingOrHeadKeywords HeadingOrHeadKeywords(HeadingOrHeadKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsHeadingOrHeadKeywords(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsOutDirOrSSystemKeywords OutDirOrSSystemKeywords(OutDirOrSSystemKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsOutDirOrSSystemKeywords(kind, ref md);
        }

        /// <summary>
        /// The ML-prefixed methods start here; each takes its own enum except the date-form,
        /// high-or-medium and message ones, which reuse the FL enums.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLAmpCheckKeyword MLAmpCheckKeyword(AmpCheckKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLAmpCheckKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLDateFormKeyword MLDateFormKeyword(DateFormKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLDateFormKeyword(kind, ref md);
        }

        /// <summary>
        /// The enum type EnvironmentOrEnvKeyword differs from the method name, so callers pass that
        /// enum here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLEnvironmentKeyword MLEnvironmentKeyword(EnvironmentOrEnvKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLEnvironmentKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLHighOrMediumKeyword MLHighOrMediumKeyword(HighOrMediumKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLHighOrMediumKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLMsgKeyword MLMsgKeyword(MsgKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLMsgKeyword(kind, ref md);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLVariableKeyword MLVariableKeyword(VarOrVariableKeyword kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsMLVariableKeyword(kind, ref md);
        }

        /// <summary>
        /// Same ExitKeywords input as FLExitKeyword, but it returns a TdsExitKeyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsExitKeyword ExitKeyword(ExitKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsExitKeyword(kind, ref md);
        }

        /// <summary>
        /// Takes a NotifyKeywords value and returns a TdsTPumpNotifyKeyword; metadata is built
        /// exactly as in the other methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpNotifyKeyword TPumpNotifyKeyword(NotifyKeywords kind, Comments comments = default)
        {
            EmitMetadata md = CreateEmitMetadata(TdsLanguageServices.Instance, comments);
            return new TdsTPumpNotifyKeyword(kind, ref md);
        }
    }
}
