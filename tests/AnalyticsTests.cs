using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void AnEventWithAOnceKeyIsSentOnlyOnce()
	{
		Fresh.Start();
		List<string> log = new List<string>();
		Application.LogCallback onLog = (text, stack, type) => log.Add(text);
		Application.logMessageReceived += onLog;

		Flurry.LogEvent("End_Location", new Dictionary<string, string> { { "Location1", "45" } }, "1");
		Flurry.LogEvent("End_Location", new Dictionary<string, string> { { "Location1", "46" } }, "1");
		Flurry.LogEvent("End_Location", null, "2");
		Application.logMessageReceived -= onLog;

		Assert.Equal(new[] { "Flurry: End_Location Location1=45", "Flurry: End_Location" }, log);
	}
}
