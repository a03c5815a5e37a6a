using UnityEngine;

/// <summary>
/// One piece of a Section. coord is in tile units: x counted from the end of the previous section,
/// y from the ground row at 0 upwards, negative below. type and color pick the prefab in
/// s_LevelGenerator.CreateTile.
/// </summary>
public class Tile {
	
	public Vector2 coord;
	public int type;
	public int color;
	
	public Tile (float x, float y, int type, int color) {
		coord = new Vector2(x, y);
		this.type = type;
		this.color = color;
	}
}
