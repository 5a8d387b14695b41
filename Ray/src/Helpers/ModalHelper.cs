/*
 * Collects dialog settings in properties and shows them with ShowModal, which builds a
 * non-cancelable AlertDialog whose buttons depend on ModalType. Button handlers run PositiveAction
 * or NegativeAction only when set, so a null action just closes the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Ray.Models.Enums;

namespace Ray.Helpers
{
    public class ModalHelper
    {
        #region Properties
        public Context Context { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool WithPositive { get; set; }
        public bool WithNegative { get; set; }
        public Action PositiveAction { get; set; }
        public Action NegativeAction { get; set; }
        public ModalType ModalType { get; set; }
        #endregion

        public void ShowModal()
        {
            var builder = new AlertDialog.Builder(Context);
            builder.SetTitle(Title);
            builder.SetMessage(Message);
            builder.SetCancelable(false);

            // OkCancel gives Aceptar (positive) and Cancelar (negative); OkTryAgain puts
            // Reintentar on the positive action and Aceptar on the negative; OkOnlyWithAction
            // gives one Aceptar running PositiveAction; any other type, such as OkOnly, gives one
            // Aceptar that only closes.
            switch (ModalType)
            {
                case ModalType.OkCancel:
                    builder.SetPositiveButton("Aceptar", (sender, e) => PositiveAction?.Invoke());
                    builder.SetNegativeButton("Cancelar", (sender, e) => NegativeAction?.Invoke());
                    break;
                case ModalType.OkTryAgain:
                    builder.SetPositiveButton("Reintentar", (sender, e) => PositiveAction?.Invoke());
                    builder.SetNegativeButton("Aceptar", (sender, e) => NegativeAction?.Invoke());
                    break;
                case ModalType.OkOnlyWithAction:
                    builder.SetPositiveButton("Aceptar", (sender, e) => PositiveAction?.Invoke());
                    break;
                default:
                    builder.SetPositiveButton("Aceptar", (sender, e) => { });
                    break;
            }

            builder.Create().Show();
        }
    }
}
