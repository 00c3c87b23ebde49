/*
 * Serializable value types for animal state: AnimalScript holds one animal's settings, and
 * AnimalsData holds a scene's animals as three lists read by the same index, position, name and
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[System.Serializable]
public struct AnimalScript
{
    public float speed;
    public string name;
    public bool upgraded;//Encogido o No
    public bool mount;//Si es montable
    public bool tamed;//Si esta domestisado
    public bool follow;//Animal que sigue
    public bool targetPlayer;//Animal que ataca
    public bool sameFrame;//Seguimiento de movimiento
    public bool sameFrameSelect;//Seguimiento de movimiento
    public bool eat;//si se puede alimentar
    public int numeroEnlaces;


    /// <summary>
    /// Copies each argument into the field of the same name, in declaration order.
    /// </summary>
    public AnimalScript(float speed, string name, bool upgraded, bool mount, bool tamed, bool follow, bool targetPlayer, bool sameFrame, bool sameFrameSelect, bool eat, int numeroEnlaces)
    {
        this.speed = speed;
        this.name = name;
        this.upgraded = upgraded;
        this.mount = mount;
        this.tamed = tamed;
        this.follow = follow;
        this.targetPlayer = targetPlayer;
        this.sameFrame = sameFrame;
        this.sameFrameSelect = sameFrameSelect;
        this.eat = eat;
        this.numeroEnlaces = numeroEnlaces;
    }
}

/// <summary>
/// Being a struct, a copy taken from a List indexer or a foreach is separate, so its setters change
/// only that copy and must be written back to persist.
/// </summary>
[System.Serializable]
public struct AnimalsData
{
    public string scene;
    /// <summary>
    /// The three list members are auto-properties, so Unity's field-based serializer keeps only
    /// scene and newAnimal.
    /// </summary>
    public List<Vector3> animalsPosition { get; set; }
    public List<string> animalsName { get; set; }
    public List<AnimalScript> animalsData { get; set; }
    public bool newAnimal;

    public AnimalsData(string scene, List<Vector3> animalsPosition, List<string> animalsName
        , List<AnimalScript> animalsData, bool newAnimal)
    {
        this.scene = scene;
        this.animalsPosition = animalsPosition;
        this.animalsName = animalsName;
        this.animalsData = animalsData;
        this.newAnimal = newAnimal;
    }

    public void setNewAnimal(bool state)
    {
        this.newAnimal = state;
    }

    public void clearLists()
    {
        // Assigns new empty lists instead of clearing, so other holders of the old lists keep
        // their contents.
        this.animalsPosition = new List<Vector3> { };
        this.animalsName = new List<string> { };
        this.animalsData = new List<AnimalScript> { };
    }

    public void setList(List<Vector3> animalsPosition)
    {
        this.animalsPosition = animalsPosition;
    }

    public void setList(List<string> animalsName)
    {
        this.animalsName = animalsName;
    }

    public void setList(List<AnimalScript> animalsData)
    {
        this.animalsData = animalsData;
    }
}
