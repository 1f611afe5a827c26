// Stand-in for the AutoWired attribute that hot scripts mark their widget fields with.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class AutoWiredAttribute : Attribute { }
