using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZenvaLia {
    public partial class frmVirtualKB : Form {

        #region INITIALIZATIONS

        private string specFldrAppData;
        private string character;
        private bool nextKeyShifted;
        private bool capsLockOn;
        private bool canceledByUser;

        #endregion

        #region CONSTRUCTOR METHOD

        public frmVirtualKB() {

            InitializeComponent();

            // folder holding the momentary password file
            specFldrAppData =
                System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData);
            specFldrAppData += "\\Drarotra\\ZenvaLia";

            character = string.Empty;
            nextKeyShifted = false;
            capsLockOn = false;
            canceledByUser = false;

        }

        #endregion

        // ON_LOAD

        #region FORM LOAD METHOD

        private void frmVirtualKB_Load(object sender, EventArgs e) {
            lblStatus.Text = string.Format("Awaiting user input...");
        }

        #endregion

        // FORM CLOSING

        #region FORM CLOSING METHOD (for when we close frmVirtualKB form and return data)

        private void frmVirtualKB_FormClosing(object sender, 
            FormClosingEventArgs e) {

            if (!canceledByUser) {
                string msg = string.Empty;

                if (txtVirtualKB.Text.Length == 0) {
                    msg = "Your password must be between 1 and 12 " +
                                "characters in length.";
                    clsStaticMethods.showMsg(this, msg,
                        "Zero-length password is unacceptable");
                    Activate();
                    e.Cancel = true;
                    return;
                }

                string physFile = specFldrAppData + "\\momentaryData.txt";
                if (!File.Exists(physFile)) {
                    msg = "You haven't yet saved the password.  ";
                    msg += "Please use the 'Save' button.";
                    clsStaticMethods.showMsg(this, msg, "Password not saved");
                    e.Cancel = true;
                }
            }
        }

        #endregion

        // SAVE BUTTON AND METHODS

        #region SAVE BUTTON CLICK EVENT OK_EVENT

        private void btnSave_Click(object sender, EventArgs e) {
            if (txtVirtualKB.Text.Length > 0) {
                string physFile = specFldrAppData + "\\momentaryData.txt";
                if (File.Exists(physFile)) {
                    File.Delete(physFile);
                    Thread.Sleep(10);
                }

                using (StreamWriter sw = new StreamWriter(physFile)) {
                    sw.WriteLine(txtVirtualKB.Text);
                }

                clsStaticMethods.showMsg(this, 
                    "Your password is acceptable and will be used",
                    "Password Okay");

                Close();
            }
            else {
                string msg = "Cannot save a zero-length password!  ";
                msg += "Please ensure password is at least 1-character long.";
                clsStaticMethods.showMsg(this, msg,
                    "Please enter a password before clicking Save button");
            }            
        }

        #endregion

        #region CHARACTER CLICKER-FEEDBACK

        // change text to which key pressed
        
        private string clickMsg(string character) {

            string sCharacterClickedMsg = "You clicked '" + character + "'";
            return sCharacterClickedMsg;

        } // clickMsg

        private void prepareForNextClick() { // viz., to get character clicked on
                                             // for password ready for use.

            lblStatus.Text = clickMsg(character);
            if (txtVirtualKB.Text.Length < txtVirtualKB.MaxLength) {
                txtVirtualKB.Text += character;
            }

            nextKeyShifted = false; // ready for next keyboard use; viz.,
                                    // to start with a non-depressed shift key

        } // prepareForNextClick

        #endregion

        #region FORM CLICK METHOD (for Keystroke Simulation)

        private void frmVirtualKB_Click(object sender, EventArgs e) {

            character = string.Empty;

            // check to see if maximum password length has been reached;
            // if so, only the Backspace key remains active.
            if (txtVirtualKB.Text.Length == txtVirtualKB.MaxLength) {
                bool bMsgBoxRquired = false;
                if (Cursor.Position.X >= 862 && Cursor.Position.X <= 919) {
                    // we are there; need to check on VK so that
                    // Backspace is still active...
                    if (Cursor.Position.Y < 270 || Cursor.Position.Y > 293) {
                        // message box is needed if Y is outside
                        // 270-293 range...
                        bMsgBoxRquired = true;
                    }
                }
                else {
                    // here, X is outside of 862-919 range...
                    bMsgBoxRquired = true;
                }
                if (bMsgBoxRquired) {
                    string msg =
                        "You have reached the maximum password length.";
                    clsStaticMethods.showMsg(this, msg,
                        "Maximum Password Length Reached");
                    return;
                }
            }

            #region ALPHABETICS

            // A > 502-527, 334-359

            if (Cursor.Position.X >= 502 && Cursor.Position.X <= 527 &&
                Cursor.Position.Y >= 334 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "A";
                } else {
                    character = "a";
                }
                prepareForNextClick();
            }

            // B > 650-673, 369-392

            if (Cursor.Position.X >= 650 && Cursor.Position.X <= 673 &&
                Cursor.Position.Y >= 369 && Cursor.Position.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "B";
                } else {
                    character = "b";
                }
                prepareForNextClick();
            }

            // C > 585-609, 368-393

            if (Cursor.Position.X >= 585 && Cursor.Position.X <= 609 &&
                Cursor.Position.Y >= 368 && Cursor.Position.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "C";
                } else {
                    character = "c";
                }
                prepareForNextClick();
            }

            // D > 568-592, 334-358

            if (Cursor.Position.X >= 568 && Cursor.Position.X <= 592 &&
                Cursor.Position.Y >= 334 && Cursor.Position.Y <= 358) {
                if (nextKeyShifted || capsLockOn) {
                    character = "D";
                } else {
                    character = "d";
                }
                prepareForNextClick();
            }

            // E > 552-577, 301-328

            if (Cursor.Position.X >= 552 && Cursor.Position.X <= 577 &&
                Cursor.Position.Y >= 301 && Cursor.Position.Y <= 328) {
                if (nextKeyShifted || capsLockOn) {
                    character = "E";
                } else {
                    character = "e";
                }
                prepareForNextClick();
            }

            // F > 601-625, 336-359

            if (Cursor.Position.X >= 601 && Cursor.Position.X <= 625 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "F";
                } else {
                    character = "f";
                }
                prepareForNextClick();
            }

            // G > 634-658, 336-359

            if (Cursor.Position.X >= 634 && Cursor.Position.X <= 658 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "G";
                } else {
                    character = "g";
                }
                prepareForNextClick();
            }

            // H > 667-690, 336-359

            if (Cursor.Position.X >= 667 && Cursor.Position.X <= 690 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "H";
                } else {
                    character = "h";
                }
                prepareForNextClick();
            }

            // I > 714-738, 302-325

            if (Cursor.Position.X >= 714 && Cursor.Position.X <= 738 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "I";
                } else {
                    character = "i";
                }
                prepareForNextClick();
            }

            // J > 699-722, 335-359

            if (Cursor.Position.X >= 699 && Cursor.Position.X <= 722 &&
                Cursor.Position.Y >= 335 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "J";
                } else {
                    character = "j";
                }
                prepareForNextClick();
            }

            // K > 732-757, 336-359

            if (Cursor.Position.X >= 732 && Cursor.Position.X <= 757 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "K";
                } else {
                    character = "k";
                }
                prepareForNextClick();
            }

            // L > 764-789, 336-359

            if (Cursor.Position.X >= 764 && Cursor.Position.X <= 789 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "L";
                } else {
                    character = "l";
                }
                prepareForNextClick();
            }

            // M > 715-740, 369-394

            if (Cursor.Position.X >= 715 && Cursor.Position.X <= 740 &&
                Cursor.Position.Y >= 369 && Cursor.Position.Y <= 394) {
                if (nextKeyShifted || capsLockOn) {
                    character = "M";
                } else {
                    character = "m";
                }
                prepareForNextClick();
            }

            // N > 682-706, 367-392

            if (Cursor.Position.X >= 682 && Cursor.Position.X <= 706 &&
                Cursor.Position.Y >= 367 && Cursor.Position.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "N";
                } else {
                    character = "n";
                }
                prepareForNextClick();
            }

            // O > 747-771, 302-325

            if (Cursor.Position.X >= 747 && Cursor.Position.X <= 771 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "O";
                } else {
                    character = "o";
                }
                prepareForNextClick();
            }

            // P > 780-804, 302-325

            if (Cursor.Position.X >= 780 && Cursor.Position.X <= 804 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "P";
                } else {
                    character = "p";
                }
                prepareForNextClick();
            }

            // Q > 486-511, 303-326

            if (Cursor.Position.X >= 486 && Cursor.Position.X <= 511 &&
                Cursor.Position.Y >= 303 && Cursor.Position.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "Q";
                } else {
                    character = "q";
                }
                prepareForNextClick();
            }

            // R > 585-608, 302-326

            if (Cursor.Position.X >= 585 && Cursor.Position.X <= 608 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "R";
                } else {
                    character = "r";
                }
                prepareForNextClick();
            }

            // S > 536-560, 335-360

            if (Cursor.Position.X >= 536 && Cursor.Position.X <= 560 &&
                Cursor.Position.Y >= 335 && Cursor.Position.Y <= 360) {
                if (nextKeyShifted || capsLockOn) {
                    character = "S";
                } else {
                    character = "s";
                }
                prepareForNextClick();
            }

            // T > 617-641, 302-326

            if (Cursor.Position.X >= 617 && Cursor.Position.X <= 641 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "T";
                } else {
                    character = "t";
                }
                prepareForNextClick();
            }

            // U > 682-706, 302-325

            if (Cursor.Position.X >= 682 && Cursor.Position.X <= 706 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "U";
                } else {
                    character = "u";
                }
                prepareForNextClick();
            }

            // V > 617-641, 369-392

            if (Cursor.Position.X >= 617 && Cursor.Position.X <= 641 &&
                Cursor.Position.Y >= 369 && Cursor.Position.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "V";
                } else {
                    character = "v";
                }
                prepareForNextClick();
            }

            // W > 519-543, 303-327

            if (Cursor.Position.X >= 519 && Cursor.Position.X <= 543 &&
                Cursor.Position.Y >= 303 && Cursor.Position.Y <= 327) {
                if (nextKeyShifted || capsLockOn) {
                    character = "W";
                } else {
                    character = "w";
                }
                prepareForNextClick();
            }

            // X > 551-576, 367-393

            if (Cursor.Position.X >= 551 && Cursor.Position.X <= 576 &&
                Cursor.Position.Y >= 367 && Cursor.Position.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "X";
                } else {
                    character = "x";
                }
                prepareForNextClick();
            }

            // Y > 650-673, 302-327

            if (Cursor.Position.X >= 650 && Cursor.Position.X <= 673 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 327) {
                if (nextKeyShifted || capsLockOn) {
                    character = "Y";
                } else {
                    character = "y";
                }
                prepareForNextClick();
            }

            // Z > 519-543, 368-393

            if (Cursor.Position.X >= 519 && Cursor.Position.X <= 543 &&
                Cursor.Position.Y >= 368 && Cursor.Position.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "Z";
                } else {
                    character = "z";
                }
                prepareForNextClick();
            }

            #endregion

            #region NUMERICS AND SYMBOLS

            // ` and ~ > 437-461, 268-293

            if (Cursor.Position.X >= 437 && Cursor.Position.X <= 461 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "~";
                } else {
                    character = "`";
                }
                prepareForNextClick();
            }

            // 1 and ! > 469-494, 268-294

            if (Cursor.Position.X >= 469 && Cursor.Position.X <= 494 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "!";
                } else {
                    character = "1";
                }
                prepareForNextClick();
            }

            // 2 and @ > 502-526, 268-292

            if (Cursor.Position.X >= 502 && Cursor.Position.X <= 526 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "@";
                } else {
                    character = "2";
                }
                prepareForNextClick();
            }

            // 3 and # > 535-560, 270-294

            if (Cursor.Position.X >= 535 && Cursor.Position.X <= 560 &&
                Cursor.Position.Y >= 270 && Cursor.Position.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "#";
                } else {
                    character = "3";
                }
                prepareForNextClick();
            }

            // 4 and $ > 567-592, 268-294

            if (Cursor.Position.X >= 567 && Cursor.Position.X <= 592 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "$";
                } else {
                    character = "4";
                }
                prepareForNextClick();
            }

            // 5 and % > 600-625, 268-293

            if (Cursor.Position.X >= 600 && Cursor.Position.X <= 625 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "%";
                } else {
                    character = "5";
                }
                prepareForNextClick();
            }

            // 6 and ^ > 633-657, 268-293

            if (Cursor.Position.X >= 633 && Cursor.Position.X <= 657 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "^";
                } else {
                    character = "6";
                }
                prepareForNextClick();
            }

            // 7 and & > 665-690, 269-293

            if (Cursor.Position.X >= 665 && Cursor.Position.X <= 690 &&
                Cursor.Position.Y >= 269 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "&";
                } else {
                    character = "7";
                }
                prepareForNextClick();
            }

            // 8 and * > 698-723, 268-293

            if (Cursor.Position.X >= 698 && Cursor.Position.X <= 723 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "*";
                } else {
                    character = "8";
                }
                prepareForNextClick();
            }

            // 9 and ( > 731-755, 268-292

            if (Cursor.Position.X >= 731 && Cursor.Position.X <= 755 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "(";
                } else {
                    character = "9";
                }
                prepareForNextClick();
            }

            // 0 and ) > 764-787, 268-291

            if (Cursor.Position.X >= 764 && Cursor.Position.X <= 787 &&
                Cursor.Position.Y >= 268 && Cursor.Position.Y <= 291) {
                if (nextKeyShifted || capsLockOn) {
                    character = ")";
                } else {
                    character = "0";
                }
                prepareForNextClick();
            }

            // - and _ > 796-822, 270-293

            if (Cursor.Position.X >= 796 && Cursor.Position.X <= 822 &&
                Cursor.Position.Y >= 270 && Cursor.Position.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "_";
                } else {
                    character = "-";
                }
                prepareForNextClick();
            }

            // = and + > 829-853, 269-292

            if (Cursor.Position.X >= 829 && Cursor.Position.X <= 853 &&
                Cursor.Position.Y >= 269 && Cursor.Position.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "+";
                } else {
                    character = "=";
                }
                prepareForNextClick();
            }

            // [ and { > 813-838, 302-326

            if (Cursor.Position.X >= 813 && Cursor.Position.X <= 838 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "{";
                } else {
                    character = "[";
                }
                prepareForNextClick();
            }

            // ] and } > 846-872, 302-326

            if (Cursor.Position.X >= 846 && Cursor.Position.X <= 872 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "}";
                } else {
                    character = "]";
                }
                prepareForNextClick();
            }

            // \ and | > 878-921, 302-325

            if (Cursor.Position.X >= 878 && Cursor.Position.X <= 921 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "|";
                } else {
                    character = "\\";
                }
                prepareForNextClick();
            }

            // ; and : > 798-823, 336-360

            if (Cursor.Position.X >= 798 && Cursor.Position.X <= 823 &&
                Cursor.Position.Y >= 336 && Cursor.Position.Y <= 360) {
                if (nextKeyShifted || capsLockOn) {
                    character = ":";
                } else {
                    character = ";";
                }
                prepareForNextClick();
            }

            // ' and " > 831-854, 335-359

            if (Cursor.Position.X >= 831 && Cursor.Position.X <= 854 &&
                Cursor.Position.Y >= 335 && Cursor.Position.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "\"";
                } else {
                    character = "'";
                }
                prepareForNextClick();
            }

            // , and < > 749-773, 367-392

            if (Cursor.Position.X >= 749 && Cursor.Position.X <= 773 &&
                Cursor.Position.Y >= 367 && Cursor.Position.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "<";
                } else {
                    character = ",";
                }
                prepareForNextClick();
            }

            // . and > > 781-806, 369-392

            if (Cursor.Position.X >= 781 && Cursor.Position.X <= 806 &&
                Cursor.Position.Y >= 369 && Cursor.Position.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = ">";
                } else {
                    character = ".";
                }
                prepareForNextClick();
            }

            // / and ? > 814-839, 368-393

            if (Cursor.Position.X >= 814 && Cursor.Position.X <= 839 &&
                Cursor.Position.Y >= 368 && Cursor.Position.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "?";
                } else {
                    character = "/";
                }
                prepareForNextClick();
            }

            #endregion

            #region FUNCTIONS

            // ENTER > 862-921, 334-360

            if (Cursor.Position.X >= 862 && Cursor.Position.X <= 921 &&
                Cursor.Position.Y >= 334 && Cursor.Position.Y <= 360) {
                lblStatus.Text = "ENTER key not implemented... ";
            }

            // SPACE > 568-790, 402-428

            if (Cursor.Position.X >= 568 && Cursor.Position.X <= 790 &&
                Cursor.Position.Y >= 402 && Cursor.Position.Y <= 428) {
                character = " ";
                prepareForNextClick();
            }

            // Tab > 438-480, 302-327

            if (Cursor.Position.X >= 438 && Cursor.Position.X <= 480 &&
                Cursor.Position.Y >= 302 && Cursor.Position.Y <= 327) {
                lblStatus.Text = "Tab key not implemented... ";
            }

            // left Shift > 437-510, 369-394

            if (Cursor.Position.X >= 437 && Cursor.Position.X <= 510 &&
                Cursor.Position.Y >= 369 && Cursor.Position.Y <= 394) {
                if (!nextKeyShifted) {
                    nextKeyShifted = true;
                }
                lblStatus.Text = clickMsg("Shift");
                if (capsLockOn) {
                    capsLockOn = false;
                }
            }

            // right Shift > 846-919, 368-391

            if (Cursor.Position.X >= 846 && Cursor.Position.X <= 919 &&
                Cursor.Position.Y >= 368 && Cursor.Position.Y <= 391) {
                if (!nextKeyShifted) {
                    nextKeyShifted = true;
                }
                lblStatus.Text = clickMsg("Shift");
                if (capsLockOn) {
                    capsLockOn = false;
                }
            }

            // Caps Lock > 437-498, 334-362

            if (Cursor.Position.X >= 437 && Cursor.Position.X <= 498 &&
                Cursor.Position.Y >= 334 && Cursor.Position.Y <= 362) {
                if (capsLockOn) {
                    capsLockOn = false;
                    lblStatus.Text = 
                        "You toggled OFF Caps lock...";
                } else {
                    capsLockOn = true;
                    lblStatus.Text = 
                        "You toggled ON Caps lock...";
                }
            }

            // Backspace > 862-919, 270-293

            if (Cursor.Position.X >= 862 && Cursor.Position.X <= 919 &&
                Cursor.Position.Y >= 270 && Cursor.Position.Y <= 293) {
                lblStatus.Text = clickMsg("Backspace");
                if (txtVirtualKB.Text.Length > 0) {
                    txtVirtualKB.Text = txtVirtualKB.Text.
                        Substring(0, txtVirtualKB.Text.Length - 1);
                }
                nextKeyShifted = false;

            }

            #endregion

            lblStatus.Text += " [ password textbox contents are length = " +
                txtVirtualKB.Text.Length.ToString() + " ]";
        }
        #endregion

        // UNMASK PASSWORD CHARACTERS CHECKED_CHANGED

        #region UNMASK PASSWORD CHARACTERS CHECKED_CHANGED

        private void chkUnmask_CheckedChanged(object sender, EventArgs e) {
            if (chkUnmask.Checked) {
                txtVirtualKB.PasswordChar = '\0';
            } else {
                txtVirtualKB.PasswordChar = '*';
            }
        }

        #endregion

        #region CLEAR BUTTON CLICK EVENT

        private void btnClearPw_Click(object sender, EventArgs e) {
            if (txtVirtualKB.Text.Length > 0) {
                string message = "This will clear the password textbox of ";
                message += "characters.  Proceed?";
                TopMost = false; // else, diag is hidden behind this scrn
                DialogResult result = MessageBox.Show(message,
                    "Clear password textbox?", MessageBoxButtons.YesNo);

                // Process the input:
                if (result == DialogResult.Yes) {                    
                    // clear password
                    txtVirtualKB.Text = string.Empty;
                    lblStatus.Text = 
                        "You just cleared the password textbox...";
                }
                TopMost = true; // back to topmost since we returned
            }
        }

        #endregion

        #region txtVirtualKB.Click (to pass focus onto chkUnmask)

        private void txtVirtualKB_Click(object sender, EventArgs e) {
            chkUnmask.Focus();
        }

        #endregion

        #region CANCEL BUTTON CLICK EVENT

        private void btnVkCancel_Click(object sender, EventArgs e) {
            canceledByUser = true; // user made decision to cancel this operation
            Close();
        }

        #endregion


    } // frmVirtualKB

} // ZenvaLia
