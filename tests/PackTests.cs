/*
 * Runs the built app and txtgen programs end to end, each in a fresh temporary folder with its
 * prompts answered through piped standard input, then inspects the resource pack written under
 * output. Run requires a zero exit code. Check_pack checks the pack metadata, the ctm properties
 * file and tiles 0 through 46 before each test checks tile contents.
 */
using System;
using System.Diagnostics;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

public class PackTests
{
	// Runs a built program as a user does, in a fresh empty folder, with its answers piped in.
	static string Run(string program, string dir, string answers)
	{
		// The program's dll is loaded from the test output folder, so app and txtgen must be built
		// alongside the tests.
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, program + ".dll"))
		{
			WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true,
		};
		using var process = Process.Start(start)!;
		process.StandardInput.Write(answers);
		// Closing input after the answers means a program asking more than it was given reads end
		// of input instead of waiting forever.
		process.StandardInput.Close();
		// Output is read to the end before waiting, so the child cannot block on a full output
		// pipe.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Assert.Equal(0, process.ExitCode);
		return output;
	}

	static string New_dir()
	{
		// The Guid suffix keeps runs from sharing files; folders are left in place afterwards.
		var dir = Path.Combine(Path.GetTempPath(), "ctm-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		return dir;
	}

	static string Check_pack(string dir, string name)
	{
		var ctm = Path.Combine(dir, "output/assets/minecraft/optifine/ctm", name);
		Assert.Contains("\"pack_format\": 15", File.ReadAllText(Path.Combine(dir, "output/pack.mcmeta")));
		Assert.Equal("matchTiles=" + name + "\nmethod=ctm\ntiles=0-47", File.ReadAllText(Path.Combine(ctm, name + ".properties")));
		for (int i = 0; i <= 46; i++) { Assert.True(File.Exists(Path.Combine(ctm, i + ".png")), i + ".png"); }
		return ctm;
	}

	[Theory]
	[InlineData("iron_ore", "iron_ore")]
	[InlineData("", "diamond_ore")]
	public void App_copies_the_four_textures_into_the_tiles(string answer, string name)
	{
		var dir = New_dir();
		// Each file holds its own name, so a copied tile shows by its text which answer it came
		// from.
		foreach (var file in new[] { "top", "bottom", "both", "none" }) { File.WriteAllText(Path.Combine(dir, file), file); }
		Run("app", dir, answer + "\nnone\nboth\nbottom\ntop\n");
		// The checks below follow this second run's answers, so its files must replace the first
		// run's; its quoted answer must still resolve to the file both.
		Run("app", dir, answer + "\ntop\nbottom\n\"both\"\nnone\n");

		var ctm = Check_pack(dir, name);
		Assert.Equal("top", File.ReadAllText(Path.Combine(ctm, "4.png")));
		Assert.Equal("bottom", File.ReadAllText(Path.Combine(ctm, "16.png")));
		Assert.Equal("both", File.ReadAllText(Path.Combine(ctm, "0.png")));
		Assert.Equal("none", File.ReadAllText(Path.Combine(ctm, "6.png")));
	}

	[Fact]
	public void Txtgen_builds_top_and_bottom_tiles_from_halves_and_refuses_an_existing_block()
	{
		var dir = New_dir();
		var full = Path.Combine(dir, "full.png");
		var none = Path.Combine(dir, "none.png");
		new Image<Rgba32>(16, 16, Color.Red).Save(full);
		new Image<Rgba32>(16, 16, Color.Blue).Save(none);
		Run("txtgen", dir, "gold_ore\n" + full + "\n" + none + "\n");

		var ctm = Check_pack(dir, "gold_ore");
		Assert.Equal(File.ReadAllBytes(full), File.ReadAllBytes(Path.Combine(ctm, "0.png")));
		Assert.Equal(File.ReadAllBytes(none), File.ReadAllBytes(Path.Combine(ctm, "6.png")));
		Assert.True(File.Exists(Path.Combine(dir, "output/assets/minecraft/textures/block/gold_ore.png")));
		Assert.False(Directory.Exists(Path.Combine(dir, "tmp")));
		// Tiles 4 and 16 are split between rows 7 and 8: tile 4 has the full image (red) on top
		// and the none image (blue) below, and tile 16 is the reverse.
		foreach (var (tile, upper, lower) in new[] { (4, Color.Red, Color.Blue), (16, Color.Blue, Color.Red) }){
			using var image = Image.Load<Rgba32>(Path.Combine(ctm, tile + ".png"));
			Assert.Equal(upper.ToPixel<Rgba32>(), image[8, 7]);
			Assert.Equal(lower.ToPixel<Rgba32>(), image[8, 8]);
		}

		var tile_4 = File.ReadAllBytes(Path.Combine(ctm, "4.png"));
		// The same block with swapped images must be refused and leave the earlier tiles
		// unchanged.
		Assert.Contains("this block already exists in the texturepack delete it and try again", Run("txtgen", dir, "gold_ore\n" + none + "\n" + full + "\n"));
		Assert.Equal(tile_4, File.ReadAllBytes(Path.Combine(ctm, "4.png")));
		Assert.Equal(File.ReadAllBytes(full), File.ReadAllBytes(Path.Combine(ctm, "0.png")));

		Directory.Delete(ctm, true);
		// Once the ctm folder is gone, the block is accepted again and its block texture is
		// rewritten from the first image answer, now none.
		Run("txtgen", dir, "gold_ore\n" + none + "\n" + full + "\n");
		Assert.Equal(File.ReadAllBytes(none), File.ReadAllBytes(Path.Combine(dir, "output/assets/minecraft/textures/block/gold_ore.png")));
	}
}
