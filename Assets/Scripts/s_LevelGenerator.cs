/*
 * Builds an endless run of tile prefabs ahead of the player. Each LateUpdate compares the player's
 * x with lastTileX, the right edge of everything built so far. When the gap drops under 11 tile
 * widths, CreateRandomSection picks a Section and CreateTileSection turns each of its tiles' grid
 * coordinates into world positions relative to lastTileX, then advances it. CreateTile maps each
 * tile's color and type codes to one of the prefab fields below. Created tiles are not stored or
 * removed here.
 */
using System;
using UnityEngine;

public class s_LevelGenerator : MonoBehaviour {
	
	/// <summary>
	/// This prefab and the plain ground, wall and obstacle prefabs below are used only for color
	/// code 4; each colored group serves codes 0 to 3 (blue, green, red, yellow).
	/// </summary>
	public GameObject fallSxTile;
	public GameObject fallDxTile;
	
	public GameObject groundTile;
	public GameObject undergroundTile;
	public GameObject wallBottomTile;
	public GameObject wallMiddleTile;
	public GameObject wallTopTile;
	
	public GameObject obstacleMiddelTile;
	public GameObject obstacleSxTile;
	public GameObject obstacleDxTile;
	
	public GameObject groundBlueDxTile;
	public GameObject groundBlueMiddleTile;
	public GameObject groundBlueSxTile;
	
	public GameObject bottomBlueTile;
	public GameObject topBlueTile;
	public GameObject middleBlueTile;
	
	public GameObject groundGreenDxTile;
	public GameObject groundGreenMiddleTile;
	public GameObject groundGreenSxTile;
	
	public GameObject bottomGreenTile;
	public GameObject topGreenTile;
	public GameObject middleGreenTile;
	
	public GameObject groundRedDxTile;
	public GameObject groundRedMiddleTile;
	public GameObject groundRedSxTile;
	
	public GameObject bottomRedTile;
	public GameObject topRedTile;
	public GameObject middleRedTile;
	
	
	public GameObject groundYellowDxTile;
	public GameObject groundYellowMiddleTile;
	public GameObject groundYellowSxTile;
	
	public GameObject bottomYellowTile;
	public GameObject topYellowTile;
	public GameObject middleYellowTile;
	
	public GameObject player;
	
	/// <summary>
	/// World y of grid row 0; higher rows stack upward one tile width apart.
	/// </summary>
	private float groundY;
	/// <summary>
	/// Grid cell size in world units, used for both x and y spacing.
	/// </summary>
	private float tileWidth;
	
	/// <summary>
	/// World x of the right edge of the last built section; each new section's column 0 lands one
	/// tile width past it.
	/// </summary>
	private float lastTileX;
	
	void Awake () {
		
		groundY = -4.5f;
		// Tile spacing comes from the width of the player's rendered bounds, so the grid scales
		// with the player sprite.
		tileWidth = player.collider2D.renderer.bounds.size.x;
		// The first section starts after eight tile widths, so its column 0 sits at 9 * tileWidth.
		lastTileX = 8 * tileWidth;
		
	}
	

	void CreateRandomSection () {
		
		// Random.Range with int arguments excludes the upper bound, so choice runs from 0 to
		// sectionsNumberType - 1.
		int choice = UnityEngine.Random.Range(0, Section.sectionsNumberType);
		Section section;
		
		// Choices 0 and 1 both build Section1; any value above 8 falls through to Section0.
		switch (choice) {
			case 0 :
				section = new Section1();
				break;
			case 1 :
				section = new Section1();
				break;
			case 2 :
				section = new Section2();
				break;
			case 3 :
				section = new Section3();
				break;
			case 4 :
				section = new Section4();
				break;
			case 5 :
				section = new Section5();
				break;
			case 6 :
				section = new Section6();
				break;
			case 7 :
				section = new Section7();
				break;
			case 8 :
				section = new Section8();
				break;
			default :
				section = new Section0();
				break;
		}
		
		CreateTileSection(section);
		
	}
	
	void LateUpdate () {
		Vector3 playerPos = player.transform.position;
		// Keeps at least 11 tile widths built ahead of the player; at most one section is added
		// per frame, so a larger gap closes over several frames.
		if (lastTileX - playerPos.x < tileWidth * 11) {
		CreateRandomSection();
		}
	}
	
	/// <summary>
	/// Example with tileWidth 1 and lastTileX 8: a tile at (0, 2) goes to (9, -2.5); if the largest
	/// x in the section is 3, that tile sits at 12 and lastTileX becomes 12, so the next section
	/// starts at 13 with no gap or overlap.
	/// </summary>
	void CreateTileSection (Section section) {
		
		//creo i tile in base alla posizione il tipo e il colore indicato nel tile
		int maxX = 0;
		foreach(Tile tile in section.tiles) {
			Vector3 pos = new Vector3(lastTileX + tileWidth * (tile.coord.x + 1), groundY + tile.coord.y * tileWidth, 0);
			CreateTile(pos,tile.type,tile.color);
			
			// Fractional x is truncated, and maxX starts at 0, so even a section whose columns are
			// all negative still advances lastTileX by one tile width.
			int newX = (int)tile.coord.x;
			if (newX > maxX) {
				maxX = newX ;
			}
		}
		
		lastTileX += tileWidth * (maxX + 1);
	}
	
	
	
	/// <summary>
	/// c picks the palette: 0 to 3 are the colored sets, where t 0 to 5 map to the Sx, Dx, bottom,
	/// middle, top and middle-ground prefabs; 4 is the plain set with t 0 to 9. Any other c or t
	/// instantiates nothing and raises no error.
	/// </summary>
	void CreateTile (Vector3 pos, int t, int c) {
		
		switch (c) {
			case 0:
				
                switch (t) {
                    case 0:
                        Instantiate(groundBlueSxTile, pos, Quaternion.identity);
					break;
                    case 1:
                        Instantiate(groundBlueDxTile, pos, Quaternion.identity);
					break;
                    case 2:
                        Instantiate(bottomBlueTile, pos, Quaternion.identity);
					break;
                    case 3:
                        Instantiate(middleBlueTile, pos, Quaternion.identity);
					break;
                    case 4:
                        Instantiate(topBlueTile, pos, Quaternion.identity);
					break;
                    case 5:
                        Instantiate(groundBlueMiddleTile , pos, Quaternion.identity);
					break;
					
				}
			break;
			case 1:
				
				
                switch (t) {
                    case 0:
                        Instantiate(groundGreenSxTile, pos, Quaternion.identity);
					break;
                    case 1:
                        Instantiate(groundGreenDxTile, pos, Quaternion.identity);
					break;
                    case 2:
                        Instantiate(bottomGreenTile, pos, Quaternion.identity);
					break;
                    case 3:
                        Instantiate(middleGreenTile, pos, Quaternion.identity);
					break;
                    case 4:
                        Instantiate(topGreenTile, pos, Quaternion.identity);
					break;
                    case 5:
                        Instantiate(groundGreenMiddleTile , pos, Quaternion.identity);
					break;
					
				}
			break;
			case 2:
				
				
                switch (t) {
                    case 0:
                        Instantiate(groundRedSxTile, pos, Quaternion.identity);
					break;
                    case 1:
                        Instantiate(groundRedDxTile, pos, Quaternion.identity);
					break;
                    case 2:
                        Instantiate(bottomRedTile, pos, Quaternion.identity);
					break;
                    case 3:
                        Instantiate(middleRedTile, pos, Quaternion.identity);
					break;
                    case 4:
                        Instantiate(topRedTile, pos, Quaternion.identity);
					break;
                    case 5:
                        Instantiate(groundRedMiddleTile , pos, Quaternion.identity);
					break;
					
				}
			break;
			case 3:
                switch (t) {
                    case 0:
                        Instantiate(groundYellowSxTile, pos, Quaternion.identity);
					break;
                    case 1:
                        Instantiate(groundYellowDxTile, pos, Quaternion.identity);
					break;
                    case 2:
                        Instantiate(bottomYellowTile, pos, Quaternion.identity);
					break;
                    case 3:
                        Instantiate(middleYellowTile, pos, Quaternion.identity);
					break;
                    case 4:
                        Instantiate(topYellowTile, pos, Quaternion.identity);
					break;
                    case 5:
                        Instantiate(groundYellowMiddleTile , pos, Quaternion.identity);
					break;
					
				}
			break;
			case 4:
				switch (t) {
                    case 0:
                        Instantiate(fallSxTile, pos, Quaternion.identity);
					break;
                    case 1:
                        Instantiate(fallDxTile, pos, Quaternion.identity);
					break;
                    case 2:
                        Instantiate(groundTile, pos, Quaternion.identity);
					break;
                    case 3:
                        Instantiate(undergroundTile, pos, Quaternion.identity);
					break;
                    case 4:
                        Instantiate(wallBottomTile, pos, Quaternion.identity);
					break;
                    case 5:
                        Instantiate(wallMiddleTile , pos, Quaternion.identity);
					break;
					case 6:
					Instantiate(wallTopTile , pos, Quaternion.identity);
					break;
                    case 7:
                        Instantiate(obstacleSxTile , pos, Quaternion.identity);
					break;
					case 8:
					Instantiate(obstacleMiddelTile , pos, Quaternion.identity);
					break;
					case 9:
					Instantiate(obstacleDxTile , pos, Quaternion.identity);
					break;
					
				}
			break;
			
		}
		
	}
	
}
