/*
 * Displays one consumable item slot in a potion pouch: its icon, the XP each unit gives, a locally
 * tracked count and an empty or maxed label. Initialize binds the pouch and the item and copies
 * the stored amount into LocalAmount. Each ConsumePotions call lowers only LocalAmount and reports
 * to the pouch. FinishConsumePotions then hands the consumed count to the pouch and subscribes to
 * the item's SuccessfullySpent event; when that fires, the item is reloaded and LocalAmount is
 * resynced.
 */
namespace Brimedor.Village.UI
{
    using JetBrains.Annotations;
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Polyglot;

    public class ItemField : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        private GameObject animationSpawnAnchor;

        [SerializeField]
        private GameObject consumePotionNumAnimObject;

        [SerializeField]
        private Button button;

        [SerializeField]
        private Image itemIcon;

        [SerializeField]
        private Image itemSilhouette;

        [SerializeField]
        private Text valueText;

        [SerializeField]
        private Text amountText;

        [SerializeField]
        private LocalizedText emptyTextLabel;

        private PotionPouchPanel potionPouch;

        private bool buttonInteractable;
        #endregion

        #region Properties
        public int Value
        {
            get
            {
                return this.ConsumableItem != null ? this.ConsumableItem.Rule.ExperienceAmount : 0;
            }
        }

        public ConsumableItem ConsumableItem { get; private set; }

        public int Amount
        {
            get
            {
                return this.ConsumableItem != null ? this.ConsumableItem.Amount : 0;
            }
        }

        /// <summary>
        /// Count shown in the slot. It runs ahead of Amount while consumptions are pending and is
        /// reset from Amount in Initialize and UpdatePotion.
        /// </summary>
        public int LocalAmount { get; private set; }

        public bool ButtonInteractable
        {
            get
            {
                return this.buttonInteractable;
            }
            set
            {
                // A slot with nothing left can never be made interactable, whatever value is
                // assigned.
                if (LocalAmount > 0) {
                    this.buttonInteractable = value;
                } else
                {
                    this.buttonInteractable = false;
                }
                this.UpdateGUI();
            }
        }
        #endregion

        #region Methods
        public void Initialize(PotionPouchPanel potionPouch, Sprite sprite, [NotNull] ConsumableItem consumableItem) {
            if (consumableItem == null) {
                throw new ArgumentNullException("consumableItem");
            }
            this.potionPouch = potionPouch;

            this.itemIcon.sprite = sprite;
            this.itemSilhouette.sprite = sprite;

            this.ConsumableItem = consumableItem;
            // The GUI is not refreshed here; it updates on the next ButtonInteractable assignment
            // or UpdatePotion.
            this.LocalAmount = this.Amount;
        }

        public void UpdatePotion() {
            // Reloads the item by its id so that Amount reflects the stored count after spending.
            this.ConsumableItem = ConsumableItems.Get(this.ConsumableItem.itemId);
            this.LocalAmount = this.Amount;

            this.UpdateGUI();
        }

        private void UpdateGUI() {
            this.valueText.text = this.Value.ToString() + " XP";
            this.amountText.text = "x" + this.LocalAmount;

            this.button.GetComponent<Image>().color = LocalAmount > 0 ? Color.white : new Color(1f, 1f, 1f, 0f);
            this.itemIcon.gameObject.SetActive(LocalAmount > 0);
            this.itemIcon.color = this.ButtonInteractable ? Color.white : new Color(1f, 1f, 1f, 0.5f);
            this.valueText.gameObject.SetActive(ButtonInteractable);
            // The label shows when the slot is empty or not interactable; its key reads Empty at
            // zero and MAXED otherwise.
            this.emptyTextLabel.gameObject.SetActive(!buttonInteractable || LocalAmount < 1);

            if (LocalAmount < 1) {
                this.emptyTextLabel.Key = "Empty";
            } else {
                this.emptyTextLabel.Key = "MAXED";
            }
        }

        public void ConsumePotions(float waitTimer)
        {
            --this.LocalAmount;

            this.SpawnConsumeAnimation();

            this.potionPouch.ConsumeUpdate(waitTimer, this.Value);
        }

        public void FinishConsumePotions(int consumedAmount) {
            // Removing the handler first keeps a single subscription when this runs more than once
            // before the response arrives.
            this.ConsumableItem.SuccessfullySpent -= this.OnItemSpentResponse;
            this.ConsumableItem.SuccessfullySpent += this.OnItemSpentResponse;

            this.potionPouch.Click(consumedAmount, this.Value, this.ConsumableItem);
        }

        public int RequiredXPToMax() {
            return this.potionPouch.RemainingXPRequiredToMax();
        }

        /// <summary>
        /// Unsubscribes so that one spend response triggers exactly one reload.
        /// </summary>
        private void OnItemSpentResponse() {
            this.ConsumableItem.SuccessfullySpent -= this.OnItemSpentResponse;

            this.UpdatePotion();
        }

        private void SpawnConsumeAnimation()
        {
            // SetParent with worldPositionStays false keeps the clone's local values, and the
            // clone is then placed at the anchor's local origin.
            var numObj = Instantiate(this.consumePotionNumAnimObject);
            numObj.transform.SetParent(this.animationSpawnAnchor.transform, false);
            numObj.transform.localPosition = Vector3.zero;
        }
        #endregion
    }
}
