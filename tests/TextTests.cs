using System;
using Xunit;

public class TextTests
{
	/// <summary>
	/// Runs text with LANG set to lang and returns its result, restoring the earlier value even if
	/// text throws.
	/// </summary>
	static string InLanguage(string lang, Func<string> text)
	{
		string old = Environment.GetEnvironmentVariable("LANG");
		// LANG is process-wide, so anything reading it while text runs sees this value.
		Environment.SetEnvironmentVariable("LANG", lang);
		try
		{
			return text();
		}
		finally
		{
			// If LANG was unset, old is null and this removes the variable again.
			Environment.SetEnvironmentVariable("LANG", old);
		}
	}

	[Fact]
	public void TextsFollowTheDeviceLanguageAndTakeTheirArguments()
	{
		Assert.Equal("Score: 01234", InLanguage("en_US.UTF-8", () => Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new[] { "01234" })));
		// Only the argument is checked here, so the test doesn't depend on the Russian wording.
		Assert.Contains("01234", InLanguage("ru_RU.UTF-8", () => Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new[] { "01234" })));
		Assert.NotEqual(InLanguage("en_US.UTF-8", () => Localization.GetText(TEXT_ID.WIN)), InLanguage("de_DE.UTF-8", () => Localization.GetText(TEXT_ID.WIN)));
		Assert.Equal(InLanguage("en_US.UTF-8", () => Localization.GetText(TEXT_ID.LOSE)), InLanguage("ja_JP.UTF-8", () => Localization.GetText(TEXT_ID.LOSE)));
	}
}
