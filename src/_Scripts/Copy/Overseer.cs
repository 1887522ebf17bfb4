using System.Collections.Generic;
using UnityEngine;

// The quiz scene's controller (GameObject "Overseer"). The quiz itself is not written yet:
// this holds only what Tile, Tilemat and Saver ask of it.
public class Overseer : MonoBehaviour {
    public Texture2D tileTex;
    public Texture2D tileWhite;
    public Texture2D tileShell;
    public Texture2D tileSelectedTex;
    public Texture2D[] letterTextures;
    public GUIStyle tileLetterStyle;
    public GUIStyle tileNumberStyle;

    List<Tile> tiles = new List<Tile>();

    public Texture2D GetLetterTex(string letter) {
        int i = letter[0] - 'A';
        if (i < 0 || i >= letterTextures.Length) {
            return null;
        }
        return letterTextures[i];
    }

    public void AddToList(Tile tile) {
        tiles.Add(tile);
    }

    public void AutoSave() {
        throw new System.NotImplementedException("The quiz is not written yet");
    }
}
