/*
 * Builds a connected-texture resource pack under "output" for one block picked by an autocomplete
 * prompt. Main checks the name, then Create_pack sets the shared ctm_dir and texture_dir fields,
 * which Add_block needs and so must run first. Main then reads a full and a none image and writes
 * two half-and-half blends into a scratch "tmp" folder. Add_block then copies one of the four
 * images to every numbered tile.
 */
using System;
using System.IO;
using System.Linq;

using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;


namespace txtgen;
public class Program
{
	private static string ctm_dir;
	private static string texture_dir;

	static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Console.CursorVisible = true;
		var blocknames = AutoComplete.FullBlocks.Distinct().OrderBy(b => b).ToList();

		Console.WriteLine();
		string? blockname = AutoComplete.AutoCompletePrompt("Block Name: ", blocknames);
		Console.WriteLine();

		if (blockname is not null){
			// An empty entry falls back to diamond_ore; a null result skips all work.
			if (string.IsNullOrEmpty(blockname)) { blockname = "diamond_ore"; }

			// Checked before anything is written, because the tile copies in Add_block do not
			// overwrite and would throw on existing files.
			if (Directory.Exists("output/assets/minecraft/optifine/ctm/" + blockname)){
				Console.WriteLine("this block already exists in the texturepack delete it and try again");
				return;
			}

			Create_pack(blockname);

			Console.Write("full texture path: ");
			// Trim strips the quotes that pasted paths often carry.
			string full_texture = Console.ReadLine().Trim('"');
			Console.Write("none texture path: ");
			string none_texture = Console.ReadLine().Trim('"');

			Image full_img = Image.Load(full_texture);
			Image none_img = Image.Load(none_texture);

			Image bottom_img = Image.Load(full_texture);
			Image top_img = Image.Load(none_texture);

			// Height is used for both sides, so square textures are expected.
			var size = full_img.Height;

			bottom_img.Mutate(x => x.DrawImage(none_img, new SixLabors.ImageSharp.Rectangle(x: 0, y: 0, width: size, height: size / 2), opacity: 1f)); 
			top_img.Mutate(x => x.DrawImage(full_img, new SixLabors.ImageSharp.Rectangle(x: 0, y: 0, width: size, height: size / 2), opacity: 1f)); 

			// Recreated empty so the saves start fresh.
			if (Directory.Exists("tmp")) { Directory.Delete("tmp",true); }
			Directory.CreateDirectory("tmp");

			bottom_img.Save("tmp/bottom.png");
			top_img.Save("tmp/top.png");

			var top_texture = "tmp/top.png";
			var bottom_texture = "tmp/bottom.png";

			Add_block(blockname,top_texture,bottom_texture,full_texture,none_texture);

			Directory.Delete("tmp", true);
		}
	}


	static void Add_block(string blockname,string top_texture,string bottom_texture, string full_texture, string none_texture){

		string prop = "matchTiles=" + blockname + "\nmethod=ctm\ntiles=0-47";

		File.WriteAllText(ctm_dir + '/' + blockname + ".properties", prop);
		File.Copy(full_texture, texture_dir + '/' + blockname + ".png", true);

		// Each tile number 0 to 46 appears in exactly one of these four sets.
		int[] top = {4,5,7,12,13,14,15,28,29,31,43,};
		int[] down = {16,17,18,30,36,37,38,39,40,42};
		int[] single = {0,1,2,3};
		int[] blank = {6,8,9,10,11,19,20,21,22,23,24,25,26,27,32,33,34,35,41,44,45,46};

		foreach (int i in top){
			File.Copy(top_texture, ctm_dir + '/' + i + ".png");
		}
		
		foreach (int i in down){
			File.Copy(bottom_texture, ctm_dir + '/' + i + ".png");
		}

		foreach (int i in single){
			File.Copy(full_texture, ctm_dir + '/' + i + ".png");
		}

		foreach (int i in blank){
			File.Copy(none_texture, ctm_dir + '/' + i + ".png");
		}
	}

	static void Create_pack(string blockname)
	{
		var current_dir = Directory.GetCurrentDirectory();
		ctm_dir = System.IO.Path.Combine(current_dir, "output", "assets/minecraft/optifine/ctm/" + blockname);
		texture_dir = System.IO.Path.Combine(current_dir, "output", "assets/minecraft/textures/block/");

		Directory.CreateDirectory(ctm_dir);
		Directory.CreateDirectory(texture_dir);

		// Rewritten on every run and shared by all blocks in output.
		var pack_mcmeta = "{\n    \"pack\": {\n        \"description\": \"\",\n        \"pack_format\": 15,\n\t\"min_format\": [15, 0],\n        \"max_format\": [1000, 0],\n        \"supported_formats\": [15, 1000]\n    }\n}";

		System.IO.File.WriteAllText(System.IO.Path.Combine(current_dir, "output", "pack.mcmeta"), pack_mcmeta);
	}
}
