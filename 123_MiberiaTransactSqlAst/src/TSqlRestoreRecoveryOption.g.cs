using CD = Zenletia.Common.AST.Compound;
using CA = Zenletia.Common.AST.Compound.AfterAttribute;
using F = Zenletia.Common.AST.Compound.FirstAttribute;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast {
using D = TSqlRestoreRecoveryOption;

public abstract class TSqlRestoreRecoveryOption : TSqlRestoreOption {
	public const string NodeName = "RestoreRecoveryOption";
	[ExcludeFromCodeCoverage]
	protected abstract TSqlRestoreRecoveryOption CopyRestoreRecoveryOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource);
	[ExcludeFromCodeCoverage]
	public TSqlRestoreRecoveryOption Copy(Option<TSqlRestoreRecoveryOption>? recoveryOption = null, ICopyTrackerTokenSource trackerTokenSource = default) {
		return this.CopyRestoreRecoveryOption(recoveryOption, trackerTokenSource);
	}
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler) : base(recoveryOption, 0) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(ref LocationInfo locationInfo, Option<TSqlRestoreRecoveryOption> recoveryOption) : base(ref locationInfo, recoveryOption) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(Sequence<PlainAtom> text) : base(text) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
	[ExcludeFromCodeCoverage]
	protected TSqlRestoreRecoveryOption(PlainAtom node) : base(node) { }
}
}
