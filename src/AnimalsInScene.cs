/*
 * Spawns the current scene's animals on Start and saves their state when the scene is left.
 * Animals.instance.animalsGameObject serves as a store of AnimalsData entries keyed by scene name.
 * On Start, if this scene has an entry, its saved names, positions and AnimalScript snapshots are
 * used to instantiate matching prefabs and copy values onto each new GenericAnimalScript;
 * otherwise the inspector counts and animalPosition seed the spawn. leaveScene, subscribed in
 * Awake, writes the live animals back into the store, and sceneChange moves one animal's record
 * from this scene's entry to another scene's entry.
 */
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Tilemaps;
using System.Linq;

public class AnimalsInScene : MonoBehaviour

{

	/// <summary>
	/// Spawned animal objects; after Start, index i here and index i in animalsData refer to the
	/// same animal.
	/// </summary>
	public List<GameObject> animalsInScene;
	/// <summary>
	/// Components of the spawned animals, in the same order as animalsInScene; sceneChange removes
	/// an animal from both lists together.
	/// </summary>
	public List<GenericAnimalScript> animalsData;
	/// <summary>
	/// Last snapshot built by leaveScene.
	/// </summary>
	public AnimalsData newData;
	/// <summary>
	/// Saved snapshots loaded by existsData or rebuilt by leaveScene; index i of animalsScript,
	/// names and animalPosition describe the same animal.
	/// </summary>
	public List<AnimalScript> animalsScript;
	public List<string> names;
	/// <summary>
	/// Spawn positions. On the no-data path they are read in order, one per animal across all nine
	/// species, so the list needs at least as many entries as the nine counts added together.
	/// </summary>
	public List<Vector3> animalPosition = new List<Vector3>();
	/// <summary>
	/// These nine counts are copied into numberOfAnimals in declaration order by
	/// setNumberOfAnimals, and count i is spawned from Animals.instance.animalsprefab[i].
	/// </summary>
	public int numberOfGuteltiers;
	public int numberOfCocodrilos;
	public int numberOfConejosVolcanicos;
	public int numberOfDobertoads;
	public int numberOfGusanosHerviboros;
	public int numberOfHests;
	public int numberOfLeonesLanudos;
	public int numberOfRhinoelefantes;
	public int numberOfTortulones;
	int[] numberOfAnimals = new int[9];
	public GameObject spawnzone;
	public string scene;
	/// <summary>
	/// True when a following animal was saved for this scene; on the next Start the last spawned
	/// animal is moved to spawnzone and set to follow the player.
	/// </summary>
	public bool newAnimal;
	/// <summary>
	/// Running index into animalPosition while spawning from the inspector counts.
	/// </summary>
	int contador;

	public void Awake()
	{
		// Registers leaveScene on the scene-leave event so this scene's animals are written to the
		// store when that event fires.
		ThormentEvents.sceneLeave.AddListener(leaveScene);
	}


	void Start()
	{
		// Looked up by object name; only used when newAnimal places a following animal.
		spawnzone = GameObject.Find("Initial Player Zone");
		// The scene name is the key for existsData, exitsScene and leaveScene, so it must be set
		// before existsData runs below.
		scene = SceneManager.GetActiveScene().name;
		Animals.instance.actualScene = this;
		contador = 0;

		// existsData also loads animalPosition, animalsScript, names and newAnimal from the
		// matching entry as a side effect.
		if (existsData())
		{
			animalsInScene = new List<GameObject>();
			animalsData = new List<GenericAnimalScript>();

			// For each saved animal, every prefab whose name equals the saved name is instantiated
			// at the saved position.
			for (int contNames = 0; contNames < names.Count; contNames++)
			{
				for (int contData = 0; contData < Animals.instance.animalsprefab.Count; contData++)
				{
					if (animalsScript[contNames].name.Equals(Animals.instance.animalsprefab[contData].name))
					{
						// The prefab's own transform is moved before Instantiate so that the clone
						// appears at the saved point.
						Animals.instance.animalsprefab[contData].transform.position = animalPosition[contNames];
						animalsInScene.Add(Instantiate(Animals.instance.animalsprefab[contData]));
					}
				}
			}

			// Copies saved state onto the spawned components by index, relying on the spawn order
			// above matching the order of animalsScript.
			for (int contData = 0; contData < animalsInScene.Count; contData++)
			{
				animalsData.Add(animalsInScene[contData].GetComponent<GenericAnimalScript>());
				animalsData[contData].speed = animalsScript[contData].speed;
				animalsData[contData].upgraded = animalsScript[contData].upgraded;
				animalsData[contData].name = animalsScript[contData].name;
				animalsData[contData].mount = animalsScript[contData].mount;
				animalsData[contData].tamed = animalsScript[contData].tamed;
				animalsData[contData].follow = animalsScript[contData].follow;
				// Following is switched off for every restored animal; only the newAnimal block
				// below turns it back on, for one animal.
				animalsData[contData].targetPlayer = false;
				animalsData[contData].sameFrame = animalsScript[contData].sameFrame;
				animalsData[contData].sameFrameSelect = animalsScript[contData].sameFrameSelect;
				animalsData[contData].eat = animalsScript[contData].eat;
				animalsData[contData].numeroEnlaces = animalsScript[contData].numeroEnlaces;
				if (animalsScript[contData].tamed)
				{
					// Tamed animals start in the "wait" animator state.
					animalsData[contData].animator.SetBool("wait", true);
				}

				animalsData[contData].animator.SetBool("mount", animalsScript[contData].mount);
				animalsData[contData].animator.SetBool("tamed", animalsScript[contData].tamed);
				animalsData[contData].animator.SetBool("targetPlayer", animalsScript[contData].targetPlayer);

			}

			// sceneChange appends the arriving animal to the end of the destination's lists, so it
			// is the last one spawned. It is moved to spawnzone and set to follow, and the flag is
			// cleared so this happens only once.
			if (newAnimal)
			{
				newAnimal = false;
				animalsData.Last().targetPlayer = true;
				animalsData.Last().animator.SetBool("targetPlayer", true);
				animalsInScene.Last().transform.position = spawnzone.transform.position;
			}
		}
		else
		{
			// Example: with counts {2,0,1,0,...}, prefab 0 spawns at animalPosition[0] and [1],
			// and prefab 2 spawns at animalPosition[2].
			setNumberOfAnimals();
			for (int entityType = 0; entityType < numberOfAnimals.Length; entityType++)
			{
				for (int entityCount = 0; entityCount < numberOfAnimals[entityType]; entityCount++)
				{
					Animals.instance.animalsprefab[entityType].transform.position = animalPosition[contador];
					animalsInScene.Add(Instantiate(Animals.instance.animalsprefab[entityType]));
					contador++;
				}
			}

			foreach (GameObject animal in animalsInScene)
			{
				animalsData.Add(animal.GetComponent<GenericAnimalScript>());
			}
		}


		// Animals.instance.newScene runs before this scene's tamed animals are added to
		// Animals.instance.animals.
		Animals.instance.newScene();

		foreach (GenericAnimalScript animal in animalsData)
		{
			if (animal.tamed)
			{
				Animals.instance.animals.Add(animal);
			}
		}


	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Moves one animal's snapshot into newScene's store entry, creating that entry if none exists,
	/// and drops the animal from this scene's entry and live lists. pet is the position saved for
	/// the destination and also the key used to find the record to delete here.
	/// </summary>
	public void sceneChange(string newScene, Vector3 pet, GenericAnimalScript data)
	{
		if (exitsScene(newScene))
		{
			AnimalScript animal = new AnimalScript(data.speed, data.name, data.upgraded, data.mount, data.tamed, data.follow, data.targetPlayer, data.sameFrame, data.sameFrameSelect, data.eat, data.numeroEnlaces);
			for (int k = 0; k < Animals.instance.animalsGameObject.Count; k++)
			{
				AnimalsData animalData = Animals.instance.animalsGameObject[k];
				// The destination entry gets the record appended and its new-animal flag set, so
				// on loading newScene the animal is placed at spawnzone and follows the player.
				if (animalData.scene.Equals(newScene))
				{
					animalData.animalsPosition.Add(pet);
					animalData.animalsData.Add(animal);
					animalData.animalsName.Add(data.name);
					animalData.setNewAnimal(true);
					Animals.instance.animalsGameObject[k] = animalData;
				}
			}

			foreach (AnimalsData animalData in Animals.instance.animalsGameObject)
			{
				// Removes records in this scene's entry whose saved position equals pet. Unity's
				// Vector3 == compares approximately, not exactly.
				if (animalData.scene.Equals(scene))
				{
					for (int i = 0; i < animalData.animalsPosition.Count; i++)
					{
						if (animalData.animalsPosition[i] == pet)
						{
							animalData.animalsPosition.RemoveAt(i);
							animalData.animalsData.RemoveAt(i);
							animalData.animalsName.RemoveAt(i);
						}
					}
				}
			}
		}
		else
		{
			AnimalScript animal = new AnimalScript(data.speed, data.name, data.upgraded, data.mount, data.tamed, data.follow, data.targetPlayer, data.sameFrame, data.sameFrameSelect, data.eat, data.numeroEnlaces);
			List<Vector3> newAnimalPosition = new List<Vector3>();
			List<AnimalScript> newAnimalData = new List<AnimalScript>();
			List<string> newAnimalName = new List<string>();
			newAnimalPosition.Add(pet);
			newAnimalData.Add(animal);
			newAnimalName.Add(data.name);
			// No entry exists for newScene yet, so one is created holding just this animal, with
			// the new-animal flag set.
			AnimalsData newAnimals = new AnimalsData(newScene, newAnimalPosition, newAnimalName, newAnimalData, true);
			Animals.instance.animalsGameObject.Add(newAnimals);

			foreach (AnimalsData animalData in Animals.instance.animalsGameObject)
			{
				if (animalData.scene.Equals(scene))
				{
					for (int i = 0; i < animalData.animalsPosition.Count; i++)
					{
						if (animalData.animalsPosition[i] == pet)
						{
							animalData.animalsPosition.RemoveAt(i);
							animalData.animalsData.RemoveAt(i);
							animalData.animalsName.RemoveAt(i);
						}
					}
				}
			}
		}
		// Dropping the animal from the live lists keeps leaveScene from saving it back into this
		// scene.
		animalsData.Remove(data);
		animalsInScene.Remove(data.gameObject);
	}

	/// <summary>
	/// Rebuilds the snapshot of the live animals. newAnimal becomes true if any animal has
	/// targetPlayer. Snapshots, positions and names are then filled in index order and either
	/// written into this scene's existing entry or appended as a new entry.
	/// </summary>
	public void leaveScene()
	{
		// New lists are created rather than cleared, because existsData pointed these fields at
		// the store entry's own lists and clearing would empty the saved data while it is read.
		animalPosition = new List<Vector3>();
		animalsScript = new List<AnimalScript>();
		names = new List<string>();
		newAnimal = false;
		foreach (GenericAnimalScript animal in animalsData)
		{
			if (animal.targetPlayer)
			{
				newAnimal = true;
				break;
			}
		}

		// The scene already has an entry, so it is updated in place through the setList overloads,
		// which are chosen by list element type.
		if (exitsScene(scene))
		{
			if(animalsData != null)
			{
				for (int contData = 0; contData < animalsData.Count; contData++)
				{
				animalsScript.Add(new AnimalScript(animalsData[contData].speed, animalsData[contData].name, animalsData[contData].upgraded, animalsData[contData].mount, animalsData[contData].tamed, animalsData[contData].follow, animalsData[contData].targetPlayer, animalsData[contData].sameFrame, animalsData[contData].sameFrameSelect, animalsData[contData].eat, animalsData[contData].numeroEnlaces));
				}
			}
			if (animalsInScene != null) {
				for (int contScene = 0; contScene < animalsInScene.Count; contScene++)
				animalPosition.Add(animalsInScene[contScene].transform.position);
			}
			if(animalsData != null)
			{
				foreach (GenericAnimalScript animal in animalsData)
				{
				names.Add(animal.name);
				}
			}

			for (int k = 0; k < Animals.instance.animalsGameObject.Count; k++)
			{
				AnimalsData animalData = Animals.instance.animalsGameObject[k];
				if (scene.Equals(animalData.scene))
				{
					animalData.setList(animalsScript);
					animalData.setList(animalPosition);
					animalData.setList(names);
					animalData.setNewAnimal(newAnimal);
					Animals.instance.animalsGameObject[k] = animalData;
				}
			}

			// In this branch newData is only kept locally; the store was already updated by the
			// loop above.
			newData = new AnimalsData(scene, animalPosition, names, animalsScript, newAnimal);

			return;
		}

		// There is no entry for this scene yet, so the snapshot is built and appended to the
		// store.
		for (int contData = 0; contData < animalsData.Count; contData++)
		{
			animalsScript.Add(new AnimalScript(animalsData[contData].speed, animalsData[contData].name, animalsData[contData].upgraded, animalsData[contData].mount, animalsData[contData].tamed, animalsData[contData].follow, animalsData[contData].targetPlayer, animalsData[contData].sameFrame, animalsData[contData].sameFrameSelect, animalsData[contData].eat, animalsData[contData].numeroEnlaces));
		}

		foreach (GameObject animal in animalsInScene)
		{
			animalPosition.Add(animal.transform.position);
		}

		foreach (GenericAnimalScript animal in animalsData)
		{
			names.Add(animal.name);
		}

		newData = new AnimalsData(scene, animalPosition, names, animalsScript, newAnimal);
		Animals.instance.animalsGameObject.Add(newData);

	}

	/// <summary>
	/// Returns true at the first entry whose scene matches, after pointing this object's lists at
	/// that entry's lists; these are shared references, not copies. Returns false if the store is
	/// null or nothing matches.
	/// </summary>
	bool existsData()
	{
		if(Animals.instance.animalsGameObject == null)
		{
			return false;
		}
		for (int k = 0; k < Animals.instance.animalsGameObject.Count; k++)
		{
			if (scene.Equals(Animals.instance.animalsGameObject[k].scene))
			{
				animalPosition = Animals.instance.animalsGameObject[k].animalsPosition;
				animalsScript = Animals.instance.animalsGameObject[k].animalsData;
				names = Animals.instance.animalsGameObject[k].animalsName;
				newAnimal = Animals.instance.animalsGameObject[k].newAnimal;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any store entry has this scene name; unlike existsData, it does not guard against a
	/// null store.
	/// </summary>
	bool exitsScene(string newScene)
	{
		foreach (AnimalsData animalData in Animals.instance.animalsGameObject)
		{
			if (animalData.scene.Equals(newScene))
			{
				return true;
			}

		}
		return false;
	}
	public void setNumberOfAnimals()
	{
		numberOfAnimals[0] = numberOfGuteltiers;
		numberOfAnimals[1] = numberOfCocodrilos;
		numberOfAnimals[2] = numberOfConejosVolcanicos;
		numberOfAnimals[3] = numberOfDobertoads;
		numberOfAnimals[4] = numberOfGusanosHerviboros;
		numberOfAnimals[5] = numberOfHests;
		numberOfAnimals[6] = numberOfLeonesLanudos;
		numberOfAnimals[7] = numberOfRhinoelefantes;
		numberOfAnimals[8] = numberOfTortulones;
	}
}
