/*
 * Steps through sprite-sheet frames on the main texture at a fixed frame rate. Each frame it picks
 * a cell from the clock and sets the texture scale and offset to show only that cell.
 */
using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour {
    public int colCount = 4;
 	public int rowCount = 4;
	
	public int rowNumber = 0; //Zero Indexed
 	public int colNumber = 0; //Zero Indexed
 	public int totalCells = 4;
 	public int fps = 10;
	
	Vector2 offset;
	
	void Update () {
        SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
    }
	
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber ,int totalCells ,int fps) {
	    // With fps 10 at Time.time 0.75 the index is 7, which modulo totalCells 4 gives cell 3.
	    // colCount and totalCells must not be zero.
	    int index  = (int)(Time.time * fps);
	    index = index % totalCells;
	 	float sizeX = 1.0f / colCount;
	    float sizeY = 1.0f / rowCount;
	    Vector2 Scale = new Vector2(sizeX, sizeY);
	     
	    var uIndex = index % colCount;
	    var vIndex = index / colCount;
	    float offsetX = (uIndex+colNumber) * Scale.x;
	    // UV origin is bottom left, so rows count down from the top. For 4 rows with vIndex 0 and
	    // rowNumber 0, offsetY is 0.75.
	    float offsetY = (1.0f - Scale.y) - (vIndex+rowNumber) * Scale.y;
	    Vector2 Offset = new Vector2(offsetX, offsetY);
	     
	    renderer.material.SetTextureOffset ("_MainTex", Offset);
	    renderer.material.SetTextureScale ("_MainTex", Scale);
	}
}
