/*
 * Immutable records describe a controller service: its identifiers, group, scheduled state, bundle
 * coordinates, the APIs it lists, and its property values and descriptors, both kept in
 * dictionaries sorted by key.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal sealed record OpenflowControllerService(
	string BulletinLevel,
	OpenflowBundle Bundle,
	string Comments,
	string ComponentType,
	IReadOnlyList<OpenflowControllerServiceApi> ControllerServiceApis,
	string GroupIdentifier,
	string Identifier,
	string Name,
	SortedDictionary<string, string> Properties,
	SortedDictionary<string, OpenflowPropertyDescriptor> PropertyDescriptors,
	string ScheduledState,
	string Type
);

/// <summary>
/// Each entry pairs a bundle with a type name, and a service can list several.
/// </summary>
internal sealed record OpenflowControllerServiceApi(OpenflowBundle Bundle, string Type);

internal sealed record OpenflowBundle(string Artifact, string Group, string Version);

internal sealed record OpenflowPropertyDescriptor(
	string Name,
	string DisplayName,
	bool IdentifiesControllerService,
	bool Sensitive,
	bool Dynamic
);
