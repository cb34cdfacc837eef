/*
 * Abstract options base whose only setting is a data cache duration, which defaults to
 * TimeSpan.Zero when not set.
 */
using System;

namespace Bririvo.Services.Passes.Abstractions;

public abstract class PassServiceOptionsBase
{
	public TimeSpan DataCacheDuration { get; set; }
}
