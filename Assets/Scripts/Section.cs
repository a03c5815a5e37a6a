using System.Collections.Generic;

/// <summary>
/// A fixed layout of tiles that s_LevelGenerator places after the previous section. Plain pieces
/// (color 4) lie in the ground row (y 0) and below; coloured pieces stand in the runner's row (y 1)
/// and above, and the runner passes them by taking their colour.
/// </summary>
public class Section {
	
	// CreateRandomSection draws 0 to 9: 0 and 1 give Section1, and 9 has no case and gives Section0.
	public static int sectionsNumberType = 10;
	
	public List<Tile> tiles = new List<Tile>();
	
	protected void Add (float x, float y, int type, int color) {
		tiles.Add(new Tile(x, y, type, color));
	}
	
	// Ground from column x to last, with underground below.
	protected void Ground (int x, int last) {
		for (; x <= last; x++) {
			Add(x, 0, 2, 4);
			Add(x, -1, 3, 4);
		}
	}
	
	// A coloured pillar: bottom in the runner's row, middle and top above it.
	protected void Pillar (int x, int color) {
		Add(x, 1, 2, color);
		Add(x, 2, 3, color);
		Add(x, 3, 4, color);
	}
	
	// Coloured ground in the runner's row: sx, middle and dx.
	protected void ColorGround (int x, int color) {
		Add(x, 1, 0, color);
		Add(x + 1, 1, 5, color);
		Add(x + 2, 1, 1, color);
	}
}

// Plain: ground, a pit edged by the fall pieces with walls going down, then obstacles.
public class Section0 : Section {
	public Section0 () {
		Ground(0, 1);
		Add(2, 0, 1, 4);
		Add(5, 0, 0, 4);
		foreach (int x in new int[] { 2, 5 }) {
			Add(x, -1, 6, 4);
			Add(x, -2, 5, 4);
			Add(x, -3, 4, 4);
		}
		Add(6, 0, 7, 4);
		Add(7, 0, 8, 4);
		Add(8, 0, 9, 4);
	}
}

public class Section1 : Section {
	public Section1 () { Ground(0, 5); Pillar(3, 0); }
}

public class Section2 : Section {
	public Section2 () { Ground(0, 5); Pillar(3, 1); }
}

public class Section3 : Section {
	public Section3 () { Ground(0, 5); Pillar(3, 2); }
}

public class Section4 : Section {
	public Section4 () { Ground(0, 5); Pillar(3, 3); }
}

public class Section5 : Section {
	public Section5 () { Ground(0, 5); ColorGround(2, 0); }
}

public class Section6 : Section {
	public Section6 () { Ground(0, 5); ColorGround(2, 1); }
}

public class Section7 : Section {
	public Section7 () { Ground(0, 5); ColorGround(2, 2); }
}

public class Section8 : Section {
	public Section8 () { Ground(0, 5); ColorGround(2, 3); }
}
