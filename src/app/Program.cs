/*
 * Builds a resource pack in an output folder under the current directory from a block name and
 * four texture file paths read from the console. It writes pack.mcmeta, then an OptiFine
 * connected-texture properties file in a folder named after the block. Last, it copies each
 * texture to numbered tile images beside that file.
 */
using System;
using System.IO;

class Program {
    static void Main(string[] args) {
        Console.Write("Block Name(diamon_ore): ");
        String Name = Console.ReadLine();
        // Pressing Enter without typing gives an empty string, so the default block name is used.
        if (String.IsNullOrEmpty(Name)) {
            Name = "diamond_ore";
        }
        Console.Write("top texture url: ");
        // Trimming removes surrounding quotes, so a pasted "C:\a b\top.png" becomes C:\a
        // b\top.png, which File.Copy later reads as a local path.
        String top = Console.ReadLine().Trim('"');

        Console.Write("bottom texture url: ");
        String bottom = Console.ReadLine().Trim('"');

        Console.Write("both texture url: ");
        String both = Console.ReadLine().Trim('"');

        Console.Write("none texture url: ");
        String none = Console.ReadLine().Trim('"');

       
        String folder = Directory.GetCurrentDirectory();

        
        // CreateDirectory also creates any missing parent folders and does nothing if the folder
        // already exists.
        Directory.CreateDirectory(folder+"/output/assets");
        
        
        String mcmeta = "{\n    \"pack\": {\n        \"description\": \"\",\n        \"pack_format\": 15,\n\t\"min_format\": [15, 0],\n        \"max_format\": [1000, 0],\n        \"supported_formats\": [15, 1000]\n    }\n}";
        File.WriteAllText(folder+"/output/pack.mcmeta", mcmeta);

        //optifine
        Directory.CreateDirectory(folder+"/output/assets/minecraft");
        Directory.CreateDirectory(folder+"/output/assets/minecraft/optifine");
        Directory.CreateDirectory(folder+"/output/assets/minecraft/optifine/ctm");
        Directory.CreateDirectory(folder+"/output/assets/minecraft/optifine/ctm/"+Name);


        String path = folder+"/output/assets/minecraft/optifine/ctm/"+Name;
        
        // The tiles range refers to the numbered png files copied in below.
        String optifine_content = "matchTiles="+Name+"\nmethod=ctm\ntiles=0-47";
        File.WriteAllText(path+"/"+Name+".properties", optifine_content);

        // The four arrays share no tile number, so each tile gets one texture; overwrite true
        // replaces files left by an earlier run.
        int[] top_Tiles = {4,5,7,12,13,14,15,29,31};
        int[] bottom_Tiles = {16,17,18,36,37,38,39,40,42};
        int[] both_Tiles = {0,1,2,3};
        int[] none_Tiles = {6,8,9,10,11,19,20,21,22,23,24,25,26,27,28,30,32,33,34,35,41,43,44,45,46};

        foreach(int i in top_Tiles) {
            File.Copy(top, path+"/"+i+".png", true);
        }

        foreach(int i in bottom_Tiles) {
            File.Copy(bottom, path+"/"+i+".png", true);
        }

        foreach(int i in both_Tiles) {
            File.Copy(both, path+"/"+i+".png", true);
        }
        
        foreach(int i in none_Tiles) {
            File.Copy(none, path+"/"+i+".png", true);
        }
    }
}
