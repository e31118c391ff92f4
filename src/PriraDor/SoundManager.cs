/*
 * Plays the game's music and sound effects through static methods, each acting on one AudioSource
 * of a single instance loaded from a prefab. Every effect method reads one integer from
 * PlayerPrefs, under a key decoded by EncryptManager. It plays its source unless that value is 1,
 * and stops the source when it is 1. Background music also checks a second key, and uses
 * isSoundHomeBG to avoid restarting a track that is already playing. Callers need no setup,
 * because the first read of Instance loads the prefab.
 */
using UnityEngine;

namespace PriraDor
{
    public class SoundManager : MonoBehaviour {

        /// <summary>
        /// Shared by PlayHomeBG and StopHomeBG, which both keep isSoundHomeBG in step with whether
        /// they last played or stopped it.
        /// </summary>
        public AudioSource soundBG;
        /// <summary>
        /// True after PlayHomeBG starts soundBG, and false after either method stops it. Because it
        /// is public, other code can change it and make PlayHomeBG skip or repeat Play.
        /// </summary>
        public bool isSoundHomeBG;

        /// <summary>
        /// Each remaining AudioSource field is read by exactly one static method below, which calls
        /// Play or Stop on it.
        /// </summary>
        public AudioSource soundClickButton;
        public AudioSource sound1Up;
        public AudioSource soundPlayerShoot;
        public AudioSource soundEnemyShoot;
        public AudioSource soundToSupper;
        public AudioSource soundJump;
        public AudioSource soundBigJump;
        public AudioSource enemyDie;
        public AudioSource enemyFly_Die;
        public AudioSource brickBreak;
        public AudioSource coin;
        public AudioSource bullet_Trigger_Brick;
        public AudioSource not_Trigger_Brick;
        public AudioSource player_Die;
        public AudioSource gameOver;
        public AudioSource itemShow;
        public AudioSource keoCo;
        public AudioSource pause;
        public AudioSource toSmall;
        public AudioSource trigger_item;

        /// <summary>
        /// Cached instance that stays null until Instance is first read. If the object is
        /// destroyed, Unity's == null becomes true, so the next read loads the prefab again.
        /// </summary>
        private static SoundManager mInstance;

        public static SoundManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // Lazy load: the field is passed by ref together with a prefab name decoded on
                    // each call, so LoadPrefab can assign the loaded component straight into
                    // mInstance.
                    UIUtils.LoadPrefab(ref mInstance, EncryptManager.getInstance().decode("aiEmIgwMWCAyKw0z"), true, true);
                }

                return mInstance;
            }
        }

        /// <summary>
        /// Starts the music only when both keys read something other than 1. A missing key returns
        /// PlayerPrefs' default of 0, so with no saved settings the music plays. Example: first key
        /// 0, second key 1 makes the condition false, and the music is stopped.
        /// </summary>
        public static void PlayHomeBG()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1 && PlayerPrefs.GetInt(EncryptManager.getInstance().decode("dDsgJQsXWCImKQ==")) != 1)
            {
                // AudioSource.Play restarts a clip that is already playing, so this flag keeps
                // repeated calls from jumping the music back to its start.
                if (!Instance.isSoundHomeBG)
                {
                    Instance.soundBG.Play();
                    Instance.isSoundHomeBG = true;
                }

            }

            else
            {
               // With either key at 1, the music stops and the flag is cleared, so a later call
               // with both keys off starts it afresh.
               Instance.soundBG.Stop();
               Instance.isSoundHomeBG = false;
            }
        }
		
		/// <summary>
		/// Stops unconditionally, ignoring the settings keys; clearing the flag lets the next
		/// PlayHomeBG call play again.
		/// </summary>
		public static void StopHomeBG()
        {
            Instance.soundBG.Stop();
            Instance.isSoundHomeBG = false;
        }



        /// <summary>
        /// Pattern shared by every effect method below. A value other than 1 plays the source from
        /// its start. A value of 1 stops it, so turning the setting on also cuts off a clip that is
        /// still sounding.
        /// </summary>
        public static void PlayClickButton()
        {
            // Same decoded key as the first check in PlayHomeBG, so one setting silences the
            // effects while the music also answers to a second key.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1) 
            {
                Instance.soundClickButton.Play();
            }

            else 
            {
                Instance.soundClickButton.Stop();
            }
        }

        public static void Sound1Up()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.sound1Up.Play();
            }

            else
            {
                Instance.sound1Up.Stop();
            }
        }

        public static void PlayerShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.soundPlayerShoot.Play();
            }

            else
            {
                Instance.soundPlayerShoot.Stop();
            }
        }

        public static void EnemyShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.soundEnemyShoot.Play();
            }

            else
            {
                Instance.soundEnemyShoot.Stop();
            }
        }

        public static void ToSupper()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.soundToSupper.Play();
            }

            else
            {
                Instance.soundToSupper.Stop();
            }
        }

        public static void Jump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.soundJump.Play();
            }

            else
            {
                Instance.soundJump.Stop();
            }
        }

        /// <summary>
        /// soundBigJump is a separate source from soundJump, so Jump and BigJump can be heard
        /// together.
        /// </summary>
        public static void BigJump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.soundBigJump.Play();
            }

            else
            {
                Instance.soundBigJump.Stop();
            }
        }

        public static void EnemyDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.enemyDie.Play();
            }

            else
            {
                Instance.enemyDie.Stop();
            }
        }

        public static void EnemyFly_Die()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.enemyFly_Die.Play();
            }

            else
            {
                Instance.enemyFly_Die.Stop();
            }
        }

        public static void Brick_Break()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.brickBreak.Play();
            }

            else
            {
                Instance.brickBreak.Stop();
            }
        }

        public static void Coin()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.coin.Play();
            }

            else
            {
                Instance.coin.Stop();
            }
        }

        public static void Bullet_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.bullet_Trigger_Brick.Play();
            }

            else
            {
                Instance.bullet_Trigger_Brick.Stop();
            }
        }

        public static void Not_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.not_Trigger_Brick.Play();
            }

            else
            {
                Instance.not_Trigger_Brick.Stop();
            }
        }

        public static void PlayerDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.player_Die.Play();
            }

            else
            {
                Instance.player_Die.Stop();
            }
        }

        /// <summary>
        /// Uses its own source, so calling it right after PlayerDie does not cut off player_Die.
        /// </summary>
        public static void GameOver()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.gameOver.Play();
            }

            else
            {
                Instance.gameOver.Stop();
            }
        }

        public static void ItemShow()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.itemShow.Play();
            }

            else
            {
                Instance.itemShow.Stop();
            }
        }

        public static void KeoCo()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.keoCo.Play();
            }

            else
            {
                Instance.keoCo.Stop();
            }
        }

        /// <summary>
        /// PlayerPrefs is read on every call, so a changed setting takes effect on the next sound
        /// without restarting anything.
        /// </summary>
        public static void Pause()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.pause.Play();
            }

            else
            {
                Instance.pause.Stop();
            }
        }

        public static void ToSmall()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
            {
                Instance.toSmall.Play();
            }

            else
            {
                Instance.toSmall.Stop();
            }
        }

        public static void Trigger_Item()
        {
           if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) != 1)
           {
               Instance.trigger_item.Play();
           }

           else
           {
               Instance.trigger_item.Stop();
           }
        }
    }
}
