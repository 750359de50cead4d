/*
 * Drives a cat trap. Once the inherited trapStart flag is seen, it fires the OiiaCatTimer event a
 * single time. Then, on every frame while trapActive holds, it keeps the loop sound on, sets the
 * Muchkin blend shape to full and spins the body through its Rigidbody. Start has to run first,
 * because it caches the blend shape index and the Rigidbody that Update and the spin loop use.
 * TrapStop clears the active and playing flags, which ends the spin loop and the sound and sets
 * the shape back to zero.
 */
using HarmonyLib;
using BepInEx;
using UnityEngine;
using UnityEngine.Events;
using BepInEx.Logging;

namespace OiiaCatWithNaughtyFeatures
{
    public class OiiaCatTrap : Trap
    {
        //Props
        public GameObject OiiaCatObject;
        public UnityEngine.Events.UnityEvent OiiaCatTimer;
        public SkinnedMeshRenderer OiiaCatRenderer;
        /// <summary>
        /// Read as turns per second: 5.1121 times 360 gives about 1840 degrees per second, or about
        /// 30.7 degrees per frame at 60 frames per second.
        /// </summary>
        public float rotationSpeed = 5.1121f;
        /// <summary>
        /// Stays -1 when no renderer is assigned or the mesh has no shape of that name.
        /// </summary>
        private int muchkinBlendShapeIndex = -1;
        private bool trapPlaying = false;
        private Rigidbody rb; //Rigidbody for physics-based rotations
        private Coroutine rotationCoroutine;
        public Sound LoopSound;

        //Rotate the object using the rigidbody
        private System.Collections.IEnumerator RotateTrapLoop()
        {
            // Checked once per frame, so TrapStop ends this loop on the frame after it clears
            // trapPlaying.
            while (trapPlaying)
            {
                float degreesPerSecond = rotationSpeed * 360f;
                rb.MoveRotation(rb.rotation * Quaternion.Euler(0, degreesPerSecond * Time.deltaTime, 0));
                yield return null;
            }
        }

        public override void Start()
        {
            base.Start();
            if (OiiaCatRenderer != null)
            {
                muchkinBlendShapeIndex = OiiaCatRenderer.sharedMesh.GetBlendShapeIndex("body.Muchkin1");
                if (muchkinBlendShapeIndex < 0)
                    Debug.LogWarning("BlendShape 'body.Muchkin1' not found!");
            }
            rb = GetComponent<Rigidbody>();
        }
        // Update

        public override void Update()
        {
            base.Update();

            if (trapStart)
            {
                OiiaCatTrapActivated();
            }

            
            // Called every frame with the current trapPlaying value, so the loop sound starts and
            // stops with that flag.
            LoopSound.PlayLoop(trapPlaying, 0.9F, 0.9F, 1f);

            // When active, start rotation coroutine and shape key
            if (trapActive)
            {
                enemyInvestigate = true;
                trapPlaying = true;
                OiiaCatRenderer?.SetBlendShapeWeight(muchkinBlendShapeIndex, 100f);
                // Restart rotation every frame
                if (rotationCoroutine != null)
                    StopCoroutine(rotationCoroutine);
                // Stopping the old coroutine before starting a new one keeps a single rotation
                // loop running.
                rotationCoroutine = StartCoroutine(RotateTrapLoop());
                
            }
        }

        public void TrapStop()
        {
            trapActive = false;
            trapPlaying = false;
            OiiaCatRenderer?.SetBlendShapeWeight(muchkinBlendShapeIndex, 0f);
        }
        public void OiiaCatTrapActivated()
        {
            // Keeps the timer from firing again on later frames while trapStart stays set, until
            // trapTriggered is cleared.
            if (!trapTriggered)
            {
                OiiaCatTimer.Invoke();
                trapTriggered = true;
                trapActive = true;
            }
        }
    }
}
