/*
 * Shows the accounts handed in as the scene state's context, with one pooled AccountEntry per
 * DbPlayer. Picking an entry passes that player to LoginServer and closes the dialog. Open needs
 * the context to be a List of DbPlayer. If it is missing or of another type, Open logs an error
 * and returns before base.Open, so the dialog does not open.
 */
using Polyglot;
using System.Collections.Generic;
using UnityEngine;

using Db = Brimedor.Db;

namespace Brimedor
{
    public class AccountSelectionPanel : StateDialogSingleton<AccountSelectionPanel>
    {
        [SerializeField]
        private LocalizedText title;

        [SerializeField]
        private Transform accountContent;

        [SerializeField]
        private GameObject accountPrefab;

        protected override void Initialize()
        {
            base.Initialize();
            title.Key = "ACCOUNT_SELECTION_TITLE";
        }

        protected override void Open()
        {
            // The list is not a field here; it is read from the UI stack for this scene state each
            // time the dialog opens.
            object context = UIStack.Stack.GetContext(Scene.State);

            if (context == null)
            {
                Log.ErrorNullRef("AccountSelection", "context", this);
                return;
            }

            List<Db.DbPlayer> serverPlayers = context as List<Db.DbPlayer>;

            if (serverPlayers == null)
            {
                Log.ErrorNullRef("AccountSelection", "serverPlayers", this);
                return;
            }

            // Entries are rebuilt before the base open, so the dialog opens already filled.
            Initialize(serverPlayers);
            base.Open();
        }

        private void Initialize(List<Db.DbPlayer> accounts)
        {
            if (accounts == null)
            {
                Log.ErrorNullRef("AccountSelection", "accounts", this);
                return;
            }

            // Old entries are removed first, so reopening does not duplicate rows.
            TransformHelper.DestroyChildren(accountContent);

            foreach (Db.DbPlayer account in accounts)
            {
                AccountEntry character = PoolService.Get<AccountEntry>(accountPrefab, accountContent);
                character.UpdateLayout(account);
            }
        }

        public void Select(Db.DbPlayer player)
        {
            // The player is stored as SelectedAccount before SelectAccount is called, and the
            // dialog is popped only after both.
            Singleton<LoginServer>.Instance.SelectedAccount = player;
            Singleton<LoginServer>.Instance.SelectAccount(player);
            PopSelf();
        }
    }
}
