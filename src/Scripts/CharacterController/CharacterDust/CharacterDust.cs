/*
 * Spawns pooled dust particles around the player, driven by an external UPDATE call through
 * IUpdate. INIT must run first to bind the player and switch updates on. Each tick, the player's
 * direction picks a random offset range and the current animation picks the particle, spawn
 * interval and scale. One particle is spawned each time the elapsed time passes the delay plus the
 * interval. Reset restarts the timer.
 */
using ChemistBattleAI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CharacterChemist
{
   public class CharacterDust : MonoBehaviour, IUpdate
   {
      /// <summary>
      /// Seconds the timer must pass before spawning starts after t is zeroed.
      /// </summary>
      [SerializeField] private float delay;
      /// <summary>
      /// Overwritten on each animation change: 0.07 for Dash and 0.2 otherwise.
      /// </summary>
      [SerializeField] private float intervalSpawn;
      [Header("Random Offset Dust")]
      [SerializeField] private Vector4 randOffsetTop;
      [SerializeField] private Vector4 randOffsetDown;
      [SerializeField] private Vector4 randOffsetLeft;
      [SerializeField] private Vector4 randOffsetRight;

      private PlayerCharacter player;
      private GlobalEnum.Direction currentDirection;
      private Vector4 offsetValue;
      private GlobalEnum.ParticleID selectedParticleID;
      private GlobalEnum.TypeAnimation selectedTypeAnimation;
      private Vector3 dustScale;
      
      private bool isActive = false;
      private float t;

      public void INIT(PlayerCharacter player)
      {
         this.player = player;
         // The particle ID keeps its default until the player's animation first differs from Idle.
         currentDirection = GlobalEnum.Direction.Bottom;
         selectedTypeAnimation = GlobalEnum.TypeAnimation.Idle;
         offsetValue = GetOffset();
         isActive = true;
         t = 0;
      }

      public void UPDATE()
      {
         if (!isActive)
         {
            return;
         }

         if (selectedTypeAnimation == GlobalEnum.TypeAnimation.Dash)
         {
            // During Dash, nothing happens before frame 3, and the timer does not advance.
            if (player.characterAnimation.CurrentFrame < 3)
            {
               return;
            }
         }
         
         t += Time.deltaTime;
         if (player.CurrentDirection != currentDirection)
         {
            currentDirection = player.CurrentDirection;
            offsetValue = GetOffset();
         }

         if (player.characterAnimation.CurrentAnimation != selectedTypeAnimation)
         {
            selectedTypeAnimation = player.characterAnimation.CurrentAnimation;
            if (selectedTypeAnimation == GlobalEnum.TypeAnimation.Dash)
            {
               selectedParticleID = GlobalEnum.ParticleID.particle_dust_dash_1;
               intervalSpawn = 0.07f;
               // A dash picks one random scale per change into Dash, and all dust in that dash
               // shares it.
               dustScale = new Vector3(Random.Range(0.8f, 1.3f), Random.Range(0.8f, 1.3f), 1);
            }
            else
            {
               selectedParticleID = GlobalEnum.ParticleID.particle_dust_run_1;
               intervalSpawn = 0.2f;
               dustScale = Vector3.one;
            }
         }

         // Example with delay 0.1 and interval 0.2: the first spawn happens once t passes 0.3.
         // Setting t back to delay puts the next spawn another 0.2 s later.
         if (t > delay && (t - delay) > intervalSpawn)
         {
            t = delay;
            BattleController.Instance.particlePoolingController.SpawnParticle(selectedParticleID, PlayerCharacter.Instance.POSITION, new Vector3(Random.Range(offsetValue.x, offsetValue.y), Random.Range(offsetValue.z, offsetValue.w), 0), dustScale);
         }
      }
      
      /// <summary>
      /// Any direction other than Top, Bottom or Left falls back to the right-hand range.
      /// </summary>
      private Vector4 GetOffset()
      {
         if (currentDirection == GlobalEnum.Direction.Top)
         {
            return randOffsetTop;
         }

         if (currentDirection == GlobalEnum.Direction.Bottom)
         {
            return randOffsetDown;
         }

         if (currentDirection == GlobalEnum.Direction.Left)
         {
            return randOffsetLeft;
         }

         return randOffsetRight;
      }

      /// <summary>
      /// Zeroing t makes the full delay apply again before the next spawn.
      /// </summary>
      public void Reset()
      {
         if (this.t != 0)
         {
            this.t = 0;
         }
      }
   }
}
