using UnityEngine;

public class Tilemat : UIObject {
    public Tilemat partnerMat = null ;
    //Tiles are stored in this array. It always contains a 'capacity' number of tiles.
    public Tile[] tiles ;
    //Overall capacity of the tilemat
    public int capacity = 7 ;
    //Textures
    Texture2D left ;
    Texture2D mid ;
    Texture2D right ;
    
    public Tilemat(){}
    public Tilemat(Texture2D l, Texture2D m, Texture2D r) {
        left = l ;
        mid = m ;
        right = r ;
    }	

    #region Tile Management
    public void SpawnTiles(string word) {
        //Get Overseer
        Overseer ov = GameObject.Find("Overseer").GetComponent<Overseer>();
        
        //Initialize 'tiles' with capacity
        tiles = new Tile[capacity];
        
        //For each letter of the word, create a corresponding
        //tile and place it into the mat
        int i;
        Tile newTile;
        // A tile is 90% of 96% of one segment's width, with a 96:150 aspect. A width of 40 gives
        // 34.56 by 54.
        float tileWidth = width*96f/100f*9f/10f;
        float tileHeight = tileWidth*150f/96f;
        // The width left over by capacity tiles is split into capacity+1 equal gaps. Tile i sits
        // at xpos + gap*(i+1) + tileWidth*i.
        float curOffset = (width*capacity-tileWidth*capacity)/(capacity+1);
        // word must have at most capacity letters, or tiles[i] is out of range.
        for(i=0;i<word.Length;i++)
        {
            //Assign each letter to a new tile
            newTile = new Tile(word[i]+"");
            //Modify the tile's dimens to match the mat's
            newTile.width = tileWidth;
            newTile.height = tileHeight;
            newTile.ypos = ypos+(height/2-tileHeight/2);
            newTile.xpos = xpos + curOffset + tileWidth*i + curOffset*i;
            newTile.tileOffset = curOffset;
            newTile.matIndex = i;
            newTile.hostMat = this;
            tiles[i] = newTile;
            //Add the tile to the dragging manager
            ov.AddToList(newTile);
        }
    }
    /// <summary>
    /// Puts the tile in the first empty slot. If the mat is full, the tile stays where it was.
    /// </summary>
    public void TransferTile(Tile tile) {
        //Places a tile into the list and updates the host mat dimens to match
        int i;
       
        for(i=0;i<tiles.Length;i++)
        {
            if(tiles[i]==null)
            {
                if(tile.hostMat!=null)
                {
                    tile.hostMat.tiles[tile.matIndex] = null;
                }
                tile.hostMat = this;
                tile.matIndex = i;
                //Update the dimens of the tile to match the mat
                tile.ypos = ypos + (height / 2 - tile.height / 2);
                // Uses the tile's own offset and width, so both mats need the same segment size.
                tile.xpos = xpos + tile.tileOffset + tile.width * i + tile.tileOffset * i;
                tiles[i] = tile;
                return ;
            }
        }
    }
    #endregion


    #region Inherited
    public override void Update(){
        if (Input.GetMouseButtonDown(0) == true) {
            Vector3 mpos = Input.mousePosition ;
            // Input.mousePosition counts y from the bottom and GUI counts it from the top.
            mpos = new Vector3(mpos.x, Screen.height - mpos.y, mpos.z);
            for (int i = 0; i < tiles.Length; i++) {
                if (tiles[i] != null) {
                    if (mpos.x >= tiles[i].xpos && mpos.x <= tiles[i].xpos + tiles[i].width
                        && mpos.y >= tiles[i].ypos && mpos.y <= tiles[i].ypos + tiles[i].height) {
                        //Put it in the partner mat
                        partnerMat.TransferTile(tiles[i]);
                        // Only one tile moves per click.
                        return ;
                    }
                }
            }
        }
    }
    public override void CalcDimens() {
        // A screen 1080 high gives a height of 108, a width of 72 and a mat 504 wide with capacity
        // 7, centred horizontally.
        height = Screen.height * (30f / 300f);
        width = height*20/30;
        xpos = Screen.width / 2f - capacity*width/2 ;
    }
    #endregion
    
    #region Drawing
    public override void OnGUI(){
        GUI.DrawTexture(new Rect(xpos, ypos, width, height), left);
        // Draws capacity-2 middle segments between the caps, so capacity must be at least 2.
        for (int i = 1; i < capacity - 1; i++) {
            GUI.DrawTexture(new Rect(xpos + width * i, ypos, width, height), mid);
        }
        GUI.DrawTexture(new Rect(xpos + width * (capacity - 1), ypos, width, height), right);
    }
    #endregion
}
