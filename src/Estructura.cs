/*
 * Holds one structure as a list of tile atoms tied to a scene name, plus an extraRE amount added
 * to the atoms' summed RE. It answers queries about its atoms by type and position. It checks
 * enclosure by flood-filling from a point with StructureAnalyzerPro, and keeps that analyzer so
 * GetFlood can return the reached cells. It traces the wall outline with StructureAnalyzer.
 * Destruir sets a flag and removes the tiles only when the structure's scene is the active scene.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Estructura
{
	public List<AtomStructure> atoms;
	StructureAnalyzer analyzer;
	StructureAnalyzerPro structureAnalyzerPro;
	public int puntosRENecesarios;
	bool destruir;
	string scene;
	int extraRE;
	public Estructura(int puntosRENecesarios, string scene)
	{
		atoms = new List<AtomStructure>();
		this.puntosRENecesarios = puntosRENecesarios;
		this.scene = scene;
		extraRE = 0;
	}

	public string getScene()
	{
		return this.scene;
	}

	/// <summary>
	/// Sums GetPuntosRE over every atom and adds extraRE, which AddExtraRE and RemoveExtraRE
	/// adjust. An empty structure returns only extraRE.
	/// </summary>
	public int GetTotalRE()
	{
		int totalRE = 0;
		for (int i = 0; i < atoms.Count; i++)
		{
			totalRE += atoms[i].GetPuntosRE();
		}
		return totalRE + extraRE;
	}

	public bool IsValid(Vector2 pos)
	{
        // The cell is floored as the building keys are, so (-0.5, 2.7) is the cell (-1, 2).
        structureAnalyzerPro = new StructureAnalyzerPro(new Vector2Int(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y)), this);
        return structureAnalyzerPro.FloodFill();
	}

	public List<AtomStructure> GetAllWalls()
	{
		List<AtomStructure> walls = new List<AtomStructure>();
		foreach (AtomStructure item in this.atoms)
		{
			if (item.GetType() == AtomStructure.TypeOfAtom.wall) 
			{
				walls.Add(item);
			}
		}
		return walls;
	}
	public List<AtomStructure> GetAllFloor()
	{
		List<AtomStructure> floors = new List<AtomStructure>();
		foreach (AtomStructure item in this.atoms)
		{
			if (item.GetType() == AtomStructure.TypeOfAtom.floor)
			{
				floors.Add(item);
			}
		}
		return floors;
	}
	public List<AtomStructure> GetAllRoof()
	{
		List<AtomStructure> roofs = new List<AtomStructure>();
		foreach (AtomStructure item in this.atoms)
		{
			if (item.GetType() == AtomStructure.TypeOfAtom.roof)
			{
				roofs.Add(item);
			}
		}
		return roofs;
	}

	/// <summary>
	/// Returns the mean x of the atoms plus 3, and the highest y plus 2. Example: atoms at (0,0)
	/// and (2,4) give (4,6). With no atoms it returns (3,2).
	/// </summary>
	public Vector2 GetCenter()
	{
		float posx = 0;
		float posy = 0;
		float up = 0;
		if (atoms.Count >= 1)
		{
			up = atoms[0].GetLocation().y;
			foreach (var item in atoms)
			{
				posx += item.GetLocation().x;
				posy += item.GetLocation().y;
				if (item.GetLocation().y >= up)
				{
					up = item.GetLocation().y;
				}
			}
			posx /= atoms.Count;
			posy /= atoms.Count;
		}
		return new Vector2(posx + 3, up + 2);
	}

	/// <summary>
	/// Returns -1 if no atom matches both the name and the location, 0 if removing the match leaves
	/// the list empty, and 1 otherwise. It returns right after Remove, so the foreach never
	/// advances over the changed list.
	/// </summary>
	public int Delete(string name, Vector3Int pos)
	{
		foreach (AtomStructure atom in atoms)
		{
			if (atom.GetTileName().Equals(name))
			{
				if (atom.GetLocation().Equals(pos))
				{
					atoms.Remove(atom);
					if (atoms.Count == 0)
					{
						return 0;
					}
					return 1;
				}
			}
		}
		return -1; //No lo ha encontrado
	}

	public List<Vector2> GetPoints()
	{
		// The walls' outline is traced from the wall nearest the centre; with no walls it is empty.
		analyzer = new StructureAnalyzer(GetAllWalls());
		StructureNode inicio = analyzer.ClosestNode(analyzer.nodes, GetCenter());
		if (inicio != null)
			analyzer.CloseLoop(inicio);
		return this.analyzer.points;
	}

    /// <summary>
    /// Returns the cells from the most recent IsValid call. IsValid must run first, because the
    /// analyzer field is set only there.
    /// </summary>
    public List<Flood> GetFlood()
    {
        return structureAnalyzerPro.flood;
    }

	public bool IsLocationInEstructure(Vector2 location)
	{
		foreach (AtomStructure atom in this.GetAllFloor())
		{
			// The location is cut to its cell as IsValid cuts it, and matched against the floor cells.
			if (atom.GetLocation().x == Mathf.FloorToInt(location.x) && atom.GetLocation().y == Mathf.FloorToInt(location.y))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// For a structure in a scene that is not active, only the flag is set, and its tiles stay in
	/// place until QuitarTiles is called.
	/// </summary>
	public void Destruir()
	{
		destruir = true;
		if (scene.Equals(SceneManager.GetActiveScene().name))
		{
			QuitarTiles();
		}
	}

	/// <summary>
	/// Clears each atom's tile through the BuildingModeScript on the object tagged "canvas", then
	/// removes this structure from BuildingsStatus.
	/// </summary>
	public void QuitarTiles()
	{
		BuildingModeScript buildingModeScript = GameObject.FindGameObjectWithTag("canvas").GetComponent<BuildingModeScript>();
		foreach (var atom in this.atoms)
		{
			buildingModeScript.DeleteTile(atom.GetLocation());
		}
		BuildingsStatus.instance.estructuras.Remove(this);
	}

	public bool GetDestruir()
	{
		return destruir;
	}

	public bool IsInTheScene(string scene)
	{
		return this.scene.Equals(scene);
	}

	public void AddExtraRE(int extraRE) 
	{
		this.extraRE += extraRE;
	}

	public void RemoveExtraRE(int extraRE)
	{
		this.extraRE -= extraRE;
	}

	/// <summary>
	/// Returns the smallest distance from point to any atom's x,y. It reads atoms[0] first, so it
	/// needs at least one atom.
	/// </summary>
	public float DistanceToPoint(Vector2 point)
	{
		float min = Vector2.Distance(point, new Vector2(atoms[0].GetLocation().x, atoms[0].GetLocation().y));
		foreach (var atom in atoms)
		{
			float newDist = Vector2.Distance(point, new Vector2(atom.GetLocation().x, atom.GetLocation().y));
			if (newDist <= min)
			{
				min = newDist;
			}
		}
		return min;
	}
}
