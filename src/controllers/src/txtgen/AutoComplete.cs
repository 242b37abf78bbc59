/*
 * Provides a list of block names and a console prompt that reads one line with Tab completion
 * against options the caller passes in. When input is piped, the prompt just reads a plain line.
 * Otherwise it reads keys one at a time without echo, so the code itself prints and edits the
 * typed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace txtgen;
public static class AutoComplete
{
	public static string[] FullBlocks = {
		"coal_ore", "iron_ore", "copper_ore", "gold_ore", "redstone_ore", "lapis_ore", "diamond_ore", "emerald_ore",
		"deepslate_coal_ore", "deepslate_iron_ore", "deepslate_copper_ore", "deepslate_gold_ore", "deepslate_redstone_ore",
		"deepslate_lapis_ore", "deepslate_diamond_ore", "deepslate_emerald_ore", "nether_gold_ore", "nether_quartz_ore",
		"stone", "cobblestone", "mossy_cobblestone", "smooth_stone", "stone_bricks", "granite", "diorite", "andesite",
		"deepslate", "cobbled_deepslate", "tuff", "calcite", "dirt", "coarse_dirt", "grass_block", "sand", "gravel",
		"clay", "bricks", "sandstone", "netherrack", "nether_bricks", "end_stone", "obsidian", "glowstone", "glass",
		"oak_planks", "spruce_planks", "birch_planks", "jungle_planks", "acacia_planks", "dark_oak_planks",
		"oak_log", "spruce_log", "birch_log", "jungle_log", "acacia_log", "dark_oak_log", "bookshelf",
		"white_wool", "black_wool", "white_concrete", "black_concrete", "coal_block", "iron_block", "gold_block",
		"diamond_block", "emerald_block", "redstone_block", "lapis_block", "quartz_block",
	};

	public static string? AutoCompletePrompt(string prompt, List<string> options)
	{
		Console.Write(prompt);
		// Piped input, such as answers written by a test, skips key handling; at end of input
		// ReadLine gives null, the same result as Escape.
		if (Console.IsInputRedirected) { return Console.ReadLine(); }

		string text = "";
		while (true){
			// Passing true keeps the pressed key off the screen; every visible change below is
			// written by hand so the screen matches text.
			var key = Console.ReadKey(true);
			if (key.Key == ConsoleKey.Enter) { Console.WriteLine(); return text; }
			if (key.Key == ConsoleKey.Escape) { Console.WriteLine(); return null; }

			if (key.Key == ConsoleKey.Backspace){
				// "\b \b" moves back, blanks the last character and moves back again; at an empty
				// text nothing happens.
				if (text.Length > 0) { text = text[..^1]; Console.Write("\b \b"); }
			}
			else if (key.Key == ConsoleKey.Tab){
				// The first option in list order that begins with the typed text wins, and empty
				// text matches the first option. For example, "iron" with "iron_ore" present
				// prints "_ore" and sets text to "iron_ore".
				string? match = options.FirstOrDefault(o => o.StartsWith(text));
				if (match is not null) { Console.Write(match.Substring(text.Length)); text = match; }
			}
			else if (!char.IsControl(key.KeyChar)) { text += key.KeyChar; Console.Write(key.KeyChar); }
		}
	}
}
