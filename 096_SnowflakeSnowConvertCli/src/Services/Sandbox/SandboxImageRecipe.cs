/*
 * Declares immutable records that hold sandbox image, compose service and image build data, with
 * value-based equality and no behavior.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

public sealed record SandboxImageRecipe(
    bool Windows,
    string Platform,
    string BaseImage,
    string DockerfilePath,
    string ContextDirectory,
    string BakeScript);

/// <summary>
/// Port is nullable, so a service may have no port, and Environment is an ordered list of pairs
/// rather than a dictionary, so duplicate keys are allowed.
/// </summary>
public sealed record SandboxComposeService(
    string Image,
    int? Port,
    string VolumePath,
    IReadOnlyList<KeyValuePair<string, string>> Environment);

public sealed record SandboxImageBuildPlan(
    SandboxImageReference Image,
    IReadOnlyList<string> DockerBuildArguments,
    string GeneratedDockerfile,
    string BakeScript,
    string BakeDirectory);
