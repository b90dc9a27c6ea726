/*
 * Gives TdsMLEndIfCommand a mutable builder holding just the optional point flag. Build copies the
 * origin with that flag when one exists, and otherwise creates a node through TdsEmit from the
 * flag and the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Builder class for the TdsMLEndIfCommand node.
	/// This class is a mutable variant of the corresponding TdsMLEndIfCommand node.
	/// </summary>
#pragma warning disable CA2227 // This is a Builder object, its state is intended to be changed
	public partial class TdsMLEndIfCommand
	{
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLEndIfCommand>
		{
			public Builder(TdsMLEndIfCommand origin = null) : base(origin)
			{
				// The flag becomes true only when the origin has a point operator, and otherwise
				// stays null. BuildImpl hands that null to Copy, which keeps the origin's Point.
				if (origin != null && origin.Point.HasValue) {
					this.point = origin.Point.HasValue;
				}
			}

			public override int TypeId => TdsConstants.MLEndIfCommand;

			private bool? point;
			public bool? Point {
				get => this.point;
				set {
					this.point = value;
					// Setting the flag always marks the builder modified, whatever the previous
					// value was.
					SetModified();
				}
			}

#pragma warning disable CA1065	// This approach was chosen for consistency
			protected override TdsMLEndIfCommand BuildImpl()
			{
				// Copying from the origin keeps its EndIf and Semicolon tokens, so the point flag
				// is the only part that can change.
				if (Origin != null) {
					return this.Origin.Copy(point, CopyTrackerToken);
				} else {
					try {
						return TdsEmit.Instance.MLEndIfCommand(
							point,
							Comments
						);
					} catch (System.ArgumentNullException ex) {
						// An ArgumentNullException from TdsEmit is turned into the base builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
#pragma warning restore CA1065
		}
	}
#pragma warning restore CA2227
}
