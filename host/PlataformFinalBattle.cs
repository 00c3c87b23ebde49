// "PlataformFinalBattle", the storm's last phase that StormIA loads at low life: a platform stage whose
// camera scrolls up slowly while the player climbs to the storm's last weak point (EndWeakPoint), which
// swallows the stage in white and loads "Cinematica", the closing cinematic (FinalCinematicController),
// whose end reports the Final battle won to BattleResult, which takes the player back to ZonaFinal.
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;

public static partial class Scenes
{
    // The steps of the other stages, then one more up to the left where the weak point waits, under
    // the camera's path (x 7): the ending starts when the scrolling camera comes within 3 of the player.
    static void BuildPlataformFinalBattle()
    {
        StageCamera(new Vector3(7, 0, -10), 0.5f);
        StageCanvas(out _, out _);

        GameObject player = PlatformPlayer(new Vector3(0, -2.9f, 0), typeof(PlatformPlayerControllerWithoutStats));
        PlatformPlayerControllerWithoutStats pc = player.GetComponent<PlatformPlayerControllerWithoutStats>();
        pc.moveSpeed = 40; pc.maxSpeed = 6; pc.jumpForce = 16;

        StageSteps();
        Platform(new Vector3(8, 4.5f, 0), 4);

        // The storm over the stage, which goes when the weak point is reached.
        GameObject storm = Make("Tormenta", null, typeof(SpriteRenderer), typeof(ParticleSystem));
        storm.transform.position = new Vector3(7, 14, 0);

        GameObject end = Make("EndWeakPoint", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(EndWeakPoint));
        end.transform.position = new Vector3(8, 6, 0);
        end.GetComponent<BoxCollider2D>().isTrigger = true;
        end.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        end.GetComponent<EndWeakPoint>().removeObj = storm;
        Make("Luz", end.transform, typeof(Light2D));
    }

    // The closing cinematic: the storm's clouds clear one after another, the sun comes out and the
    // camera draws back.
    static void BuildCinematica()
    {
        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(CinemachineBrain));
        cam.tag = "MainCamera";
        CinemachineVirtualCamera vcam = Make("CM vcam", cam.transform, typeof(CinemachineVirtualCamera)).GetComponent<CinemachineVirtualCamera>();
        vcam.m_Lens.OrthographicSize = 8;

        FinalCinematicController cinematic = Make("FinalCinematicController", null, typeof(FinalCinematicController)).GetComponent<FinalCinematicController>();
        cinematic.virtual_Camera = vcam;
        cinematic.particlesToStop = new List<GameObject>();
        for (int i = 0; i < 3; i++) cinematic.particlesToStop.Add(Make("Nubes" + (i + 1), null, typeof(ParticleSystem)));
        GameObject sun = Make("Sol", null, typeof(ParticleSystem));
        sun.GetComponent<ParticleSystem>().Stop();
        cinematic.particlesToStart = new List<GameObject> { sun };
        cinematic.timeDelayToStopParticles = 5;
        cinematic.timeBetweenParticles = 2;
        cinematic.timeDelayToStartParticles = 10;
    }
}
