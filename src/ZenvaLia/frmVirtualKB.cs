/*
 * Collects a password of 1 to 12 characters through mouse clicks on fixed key areas of the form,
 * then writes it, protected with DPAPI for the current Windows user and Base64-encoded, to a file
 * in the user's application data folder for another part of the program to read. Each form click
 * is turned into screen-style coordinates and tested against rectangles, one per key. A hit picks
 * a character from the shift and caps-lock flags and hands it to prepareForNextClick, which
 * appends it within the length limit. Save writes the file and closes the form. The closing
 * handler refuses to close while the box is empty or the file is missing, unless Cancel set
 * canceledByUser first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ZenvaLia {
    public partial class frmVirtualKB : Form {

        #region INITIALIZATIONS

        /// <summary>
        /// Per-user roaming application data path plus a fixed subfolder; btnSave_Click and the
        /// closing check both build the momentary file path from it, so they must use the same file
        /// name.
        /// </summary>
        private string specFldrAppData;
        /// <summary>
        /// Text of the key last hit; it is set in frmVirtualKB_Click and read by
        /// prepareForNextClick, so it must be assigned before that call.
        /// </summary>
        private string character;
        /// <summary>
        /// One-shot shift: set by either Shift key and cleared after the next character or a
        /// Backspace, so it affects a single key only.
        /// </summary>
        private bool nextKeyShifted;
        /// <summary>
        /// Sticky flag toggled by Caps Lock; it also shifts digits and symbols, since every key
        /// tests the same shift-or-caps condition, and a Shift click turns it off.
        /// </summary>
        private bool capsLockOn;
        /// <summary>
        /// Set only by the Cancel button; while it is false the closing handler blocks closing
        /// until a password has been saved.
        /// </summary>
        private bool canceledByUser;

        #endregion

        #region CONSTRUCTOR METHOD

        public frmVirtualKB() {

            // Must run first so the controls exist before any handler or the lines below touch
            // them.
            InitializeComponent();

            // folder holding the momentary password file
            specFldrAppData =
                System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData);
            // The folder is not created here, and the StreamWriter in btnSave_Click does not
            // create missing directories, so it must already exist when Save is clicked.
            specFldrAppData += "\\Drarotra\\ZenvaLia";

            // Starting state: no key pending, lower case, caps lock off, not cancelled.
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

            // Cancel sets the flag before calling Close, so a cancelled form closes with no
            // checks; any other close, including Save or the title-bar close button, must pass
            // both checks below.
            if (!canceledByUser) {
                string msg = string.Empty;

                // With an empty box closing is refused, and the form is brought back to the front
                // so the user can carry on clicking keys.
                if (txtVirtualKB.Text.Length == 0) {
                    msg = "Your password must be between 1 and 12 " +
                                "characters in length.";
                    clsStaticMethods.showMsg(this, msg,
                        "Zero-length password is unacceptable");
                    Activate();
                    e.Cancel = true;
                    return;
                }

                // Same path that btnSave_Click writes to; only the file's presence is checked, not
                // its contents.
                string physFile = specFldrAppData + "\\momentaryData.txt";
                if (!File.Exists(physFile)) {
                    msg = "You haven't yet saved the password.  ";
                    msg += "Please use the 'Save' button.";
                    clsStaticMethods.showMsg(this, msg, "Password not saved");
                    // Setting Cancel keeps the form open; this is the last check, so no return
                    // follows.
                    e.Cancel = true;
                }
            }
        }

        #endregion

        // SAVE BUTTON AND METHODS

        #region SAVE BUTTON CLICK EVENT OK_EVENT

        private void btnSave_Click(object sender, EventArgs e) {
            // A zero-length password is never written; the else branch only tells the user why.
            if (txtVirtualKB.Text.Length > 0) {
                string physFile = specFldrAppData + "\\momentaryData.txt";
                // Any earlier file is removed and a short pause taken before the new file is
                // written, so the file only ever holds the latest password.
                if (File.Exists(physFile)) {
                    File.Delete(physFile);
                    Thread.Sleep(10);
                }

                // The password is written encrypted for this user (DPAPI); the caller decrypts it.
                using (StreamWriter sw = new StreamWriter(physFile)) {
                    // The file ends up as one line of Base64 text; a reader must Base64-decode it,
                    // call ProtectedData.Unprotect with null entropy and CurrentUser scope under
                    // the same Windows account, then decode the bytes as UTF-8.
                    sw.WriteLine(Convert.ToBase64String(ProtectedData.Protect(
                        Encoding.UTF8.GetBytes(txtVirtualKB.Text), null, DataProtectionScope.CurrentUser)));
                }

                clsStaticMethods.showMsg(this, 
                    "Your password is acceptable and will be used",
                    "Password Okay");

                // Close raises frmVirtualKB_FormClosing; with a non-empty box and the file just
                // written, both of its checks pass and the form closes.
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

            // For example, character "k" gives "You clicked 'k'"; the Shift and Backspace branches
            // pass those names instead of a character.
            string sCharacterClickedMsg = "You clicked '" + character + "'";
            return sCharacterClickedMsg;

        } // clickMsg

        /// <summary>
        /// Shared tail of every character key and Space: shows what was clicked, appends character
        /// if there is room, then clears the one-shot shift.
        /// </summary>
        private void prepareForNextClick() { // viz., to get character clicked on
                                             // for password ready for use.

            lblStatus.Text = clickMsg(character);
            // TextBox.MaxLength limits only typed input, not text set from code, so this
            // comparison is what keeps the box at 12 characters or fewer.
            if (txtVirtualKB.Text.Length < txtVirtualKB.MaxLength) {
                txtVirtualKB.Text += character;
            }

            // Cleared even when the box was full and nothing was added, so a shift never carries
            // past one key click.
            nextKeyShifted = false; // ready for next keyboard use; viz.,
                                    // to start with a non-depressed shift key

        } // prepareForNextClick

        #endregion

        #region FORM CLICK METHOD (for Keystroke Simulation)

        /// <summary>
        /// Every click on the form's own surface comes here; the key rectangles never overlap
        /// (their rows span Y 268-294, 301-328, 334-362 and 367-394, with separate X ranges in each
        /// row), so a click matches at most one key even though each test is a separate if.
        /// </summary>
        private void frmVirtualKB_Click(object sender, EventArgs e) {

            // Cleared so that a click missing every character key leaves no stale text; the Shift,
            // Caps Lock, Tab, Enter and Backspace branches do not use it.
            character = string.Empty;

            // The key places below are screen points for this form's client area centred on a
            // 1366x768 screen (top-left at 433, 252); the click is taken there from wherever the form is.
            System.Drawing.Point click = PointToClient(Cursor.Position);
            // Worked example: a click at client (110, 90) becomes (543, 342), inside the S box
            // 536-560 by 335-360, giving "s", or "S" when shifted.
            click.Offset(433, 252);

            // check to see if maximum password length has been reached;
            // if so, only the Backspace key remains active.
            if (txtVirtualKB.Text.Length == txtVirtualKB.MaxLength) {
                // At 12 characters any click outside the Backspace box, even on blank space, shows
                // the message and returns before the key tests.
                bool bMsgBoxRquired = false;
                if (click.X >= 862 && click.X <= 919) {
                    // we are there; need to check on VK so that
                    // Backspace is still active...
                    if (click.Y < 270 || click.Y > 293) {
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
                    // Returning here also skips the length suffix at the end, so the status keeps
                    // its earlier text.
                    return;
                }
            }

            #region ALPHABETICS

            // A > 502-527, 334-359

            if (click.X >= 502 && click.X <= 527 &&
                click.Y >= 334 && click.Y <= 359) {
                // Either the one-shot shift or caps lock gives the upper-case letter; every letter
                // key uses this same test.
                if (nextKeyShifted || capsLockOn) {
                    character = "A";
                } else {
                    character = "a";
                }
                // Appends the letter within the limit, updates the status and clears the one-shot
                // shift.
                prepareForNextClick();
            }

            // B > 650-673, 369-392

            if (click.X >= 650 && click.X <= 673 &&
                click.Y >= 369 && click.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "B";
                } else {
                    character = "b";
                }
                prepareForNextClick();
            }

            // C > 585-609, 368-393

            if (click.X >= 585 && click.X <= 609 &&
                click.Y >= 368 && click.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "C";
                } else {
                    character = "c";
                }
                prepareForNextClick();
            }

            // D > 568-592, 334-358

            if (click.X >= 568 && click.X <= 592 &&
                click.Y >= 334 && click.Y <= 358) {
                if (nextKeyShifted || capsLockOn) {
                    character = "D";
                } else {
                    character = "d";
                }
                prepareForNextClick();
            }

            // E > 552-577, 301-328

            if (click.X >= 552 && click.X <= 577 &&
                click.Y >= 301 && click.Y <= 328) {
                if (nextKeyShifted || capsLockOn) {
                    character = "E";
                } else {
                    character = "e";
                }
                prepareForNextClick();
            }

            // F > 601-625, 336-359

            if (click.X >= 601 && click.X <= 625 &&
                click.Y >= 336 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "F";
                } else {
                    character = "f";
                }
                prepareForNextClick();
            }

            // G > 634-658, 336-359

            if (click.X >= 634 && click.X <= 658 &&
                click.Y >= 336 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "G";
                } else {
                    character = "g";
                }
                prepareForNextClick();
            }

            // H > 667-690, 336-359

            if (click.X >= 667 && click.X <= 690 &&
                click.Y >= 336 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "H";
                } else {
                    character = "h";
                }
                prepareForNextClick();
            }

            // I > 714-738, 302-325

            if (click.X >= 714 && click.X <= 738 &&
                click.Y >= 302 && click.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "I";
                } else {
                    character = "i";
                }
                prepareForNextClick();
            }

            // J > 699-722, 335-359

            if (click.X >= 699 && click.X <= 722 &&
                click.Y >= 335 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "J";
                } else {
                    character = "j";
                }
                prepareForNextClick();
            }

            // K > 732-757, 336-359

            if (click.X >= 732 && click.X <= 757 &&
                click.Y >= 336 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "K";
                } else {
                    character = "k";
                }
                prepareForNextClick();
            }

            // L > 764-789, 336-359

            if (click.X >= 764 && click.X <= 789 &&
                click.Y >= 336 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "L";
                } else {
                    character = "l";
                }
                prepareForNextClick();
            }

            // M > 715-740, 369-394

            if (click.X >= 715 && click.X <= 740 &&
                click.Y >= 369 && click.Y <= 394) {
                if (nextKeyShifted || capsLockOn) {
                    character = "M";
                } else {
                    character = "m";
                }
                prepareForNextClick();
            }

            // N > 682-706, 367-392

            if (click.X >= 682 && click.X <= 706 &&
                click.Y >= 367 && click.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "N";
                } else {
                    character = "n";
                }
                prepareForNextClick();
            }

            // O > 747-771, 302-325

            if (click.X >= 747 && click.X <= 771 &&
                click.Y >= 302 && click.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "O";
                } else {
                    character = "o";
                }
                prepareForNextClick();
            }

            // P > 780-804, 302-325

            if (click.X >= 780 && click.X <= 804 &&
                click.Y >= 302 && click.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "P";
                } else {
                    character = "p";
                }
                prepareForNextClick();
            }

            // Q > 486-511, 303-326

            if (click.X >= 486 && click.X <= 511 &&
                click.Y >= 303 && click.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "Q";
                } else {
                    character = "q";
                }
                prepareForNextClick();
            }

            // R > 585-608, 302-326

            if (click.X >= 585 && click.X <= 608 &&
                click.Y >= 302 && click.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "R";
                } else {
                    character = "r";
                }
                prepareForNextClick();
            }

            // S > 536-560, 335-360

            if (click.X >= 536 && click.X <= 560 &&
                click.Y >= 335 && click.Y <= 360) {
                if (nextKeyShifted || capsLockOn) {
                    character = "S";
                } else {
                    character = "s";
                }
                prepareForNextClick();
            }

            // T > 617-641, 302-326

            if (click.X >= 617 && click.X <= 641 &&
                click.Y >= 302 && click.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "T";
                } else {
                    character = "t";
                }
                prepareForNextClick();
            }

            // U > 682-706, 302-325

            if (click.X >= 682 && click.X <= 706 &&
                click.Y >= 302 && click.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "U";
                } else {
                    character = "u";
                }
                prepareForNextClick();
            }

            // V > 617-641, 369-392

            if (click.X >= 617 && click.X <= 641 &&
                click.Y >= 369 && click.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "V";
                } else {
                    character = "v";
                }
                prepareForNextClick();
            }

            // W > 519-543, 303-327

            if (click.X >= 519 && click.X <= 543 &&
                click.Y >= 303 && click.Y <= 327) {
                if (nextKeyShifted || capsLockOn) {
                    character = "W";
                } else {
                    character = "w";
                }
                prepareForNextClick();
            }

            // X > 551-576, 367-393

            if (click.X >= 551 && click.X <= 576 &&
                click.Y >= 367 && click.Y <= 393) {
                if (nextKeyShifted || capsLockOn) {
                    character = "X";
                } else {
                    character = "x";
                }
                prepareForNextClick();
            }

            // Y > 650-673, 302-327

            if (click.X >= 650 && click.X <= 673 &&
                click.Y >= 302 && click.Y <= 327) {
                if (nextKeyShifted || capsLockOn) {
                    character = "Y";
                } else {
                    character = "y";
                }
                prepareForNextClick();
            }

            // Z > 519-543, 368-393

            if (click.X >= 519 && click.X <= 543 &&
                click.Y >= 368 && click.Y <= 393) {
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

            if (click.X >= 437 && click.X <= 461 &&
                click.Y >= 268 && click.Y <= 293) {
                // Symbol keys choose their shifted character with the same shift-or-caps test, so
                // with caps lock on, the "1" key gives "!".
                if (nextKeyShifted || capsLockOn) {
                    character = "~";
                } else {
                    character = "`";
                }
                prepareForNextClick();
            }

            // 1 and ! > 469-494, 268-294

            if (click.X >= 469 && click.X <= 494 &&
                click.Y >= 268 && click.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "!";
                } else {
                    character = "1";
                }
                prepareForNextClick();
            }

            // 2 and @ > 502-526, 268-292

            if (click.X >= 502 && click.X <= 526 &&
                click.Y >= 268 && click.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "@";
                } else {
                    character = "2";
                }
                prepareForNextClick();
            }

            // 3 and # > 535-560, 270-294

            if (click.X >= 535 && click.X <= 560 &&
                click.Y >= 270 && click.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "#";
                } else {
                    character = "3";
                }
                prepareForNextClick();
            }

            // 4 and $ > 567-592, 268-294

            if (click.X >= 567 && click.X <= 592 &&
                click.Y >= 268 && click.Y <= 294) {
                if (nextKeyShifted || capsLockOn) {
                    character = "$";
                } else {
                    character = "4";
                }
                prepareForNextClick();
            }

            // 5 and % > 600-625, 268-293

            if (click.X >= 600 && click.X <= 625 &&
                click.Y >= 268 && click.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "%";
                } else {
                    character = "5";
                }
                prepareForNextClick();
            }

            // 6 and ^ > 633-657, 268-293

            if (click.X >= 633 && click.X <= 657 &&
                click.Y >= 268 && click.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "^";
                } else {
                    character = "6";
                }
                prepareForNextClick();
            }

            // 7 and & > 665-690, 269-293

            if (click.X >= 665 && click.X <= 690 &&
                click.Y >= 269 && click.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "&";
                } else {
                    character = "7";
                }
                prepareForNextClick();
            }

            // 8 and * > 698-723, 268-293

            if (click.X >= 698 && click.X <= 723 &&
                click.Y >= 268 && click.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "*";
                } else {
                    character = "8";
                }
                prepareForNextClick();
            }

            // 9 and ( > 731-755, 268-292

            if (click.X >= 731 && click.X <= 755 &&
                click.Y >= 268 && click.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "(";
                } else {
                    character = "9";
                }
                prepareForNextClick();
            }

            // 0 and ) > 764-787, 268-291

            if (click.X >= 764 && click.X <= 787 &&
                click.Y >= 268 && click.Y <= 291) {
                if (nextKeyShifted || capsLockOn) {
                    character = ")";
                } else {
                    character = "0";
                }
                prepareForNextClick();
            }

            // - and _ > 796-822, 270-293

            if (click.X >= 796 && click.X <= 822 &&
                click.Y >= 270 && click.Y <= 293) {
                if (nextKeyShifted || capsLockOn) {
                    character = "_";
                } else {
                    character = "-";
                }
                prepareForNextClick();
            }

            // = and + > 829-853, 269-292

            if (click.X >= 829 && click.X <= 853 &&
                click.Y >= 269 && click.Y <= 292) {
                if (nextKeyShifted || capsLockOn) {
                    character = "+";
                } else {
                    character = "=";
                }
                prepareForNextClick();
            }

            // [ and { > 813-838, 302-326

            if (click.X >= 813 && click.X <= 838 &&
                click.Y >= 302 && click.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "{";
                } else {
                    character = "[";
                }
                prepareForNextClick();
            }

            // ] and } > 846-872, 302-326

            if (click.X >= 846 && click.X <= 872 &&
                click.Y >= 302 && click.Y <= 326) {
                if (nextKeyShifted || capsLockOn) {
                    character = "}";
                } else {
                    character = "]";
                }
                prepareForNextClick();
            }

            // \ and | > 878-921, 302-325

            if (click.X >= 878 && click.X <= 921 &&
                click.Y >= 302 && click.Y <= 325) {
                if (nextKeyShifted || capsLockOn) {
                    character = "|";
                } else {
                    character = "\\";
                }
                prepareForNextClick();
            }

            // ; and : > 798-823, 336-360

            if (click.X >= 798 && click.X <= 823 &&
                click.Y >= 336 && click.Y <= 360) {
                if (nextKeyShifted || capsLockOn) {
                    character = ":";
                } else {
                    character = ";";
                }
                prepareForNextClick();
            }

            // ' and " > 831-854, 335-359

            if (click.X >= 831 && click.X <= 854 &&
                click.Y >= 335 && click.Y <= 359) {
                if (nextKeyShifted || capsLockOn) {
                    character = "\"";
                } else {
                    character = "'";
                }
                prepareForNextClick();
            }

            // , and < > 749-773, 367-392

            if (click.X >= 749 && click.X <= 773 &&
                click.Y >= 367 && click.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = "<";
                } else {
                    character = ",";
                }
                prepareForNextClick();
            }

            // . and > > 781-806, 369-392

            if (click.X >= 781 && click.X <= 806 &&
                click.Y >= 369 && click.Y <= 392) {
                if (nextKeyShifted || capsLockOn) {
                    character = ">";
                } else {
                    character = ".";
                }
                prepareForNextClick();
            }

            // / and ? > 814-839, 368-393

            if (click.X >= 814 && click.X <= 839 &&
                click.Y >= 368 && click.Y <= 393) {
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

            if (click.X >= 862 && click.X <= 921 &&
                click.Y >= 334 && click.Y <= 360) {
                // Enter and Tab only report themselves: nothing is added and nextKeyShifted is
                // left as it was.
                lblStatus.Text = "ENTER key not implemented... ";
            }

            // SPACE > 568-790, 402-428

            if (click.X >= 568 && click.X <= 790 &&
                click.Y >= 402 && click.Y <= 428) {
                // Space goes through prepareForNextClick like any character, so it counts toward
                // the 12 and clears the shift.
                character = " ";
                prepareForNextClick();
            }

            // Tab > 438-480, 302-327

            if (click.X >= 438 && click.X <= 480 &&
                click.Y >= 302 && click.Y <= 327) {
                lblStatus.Text = "Tab key not implemented... ";
            }

            // left Shift > 437-510, 369-394

            if (click.X >= 437 && click.X <= 510 &&
                click.Y >= 369 && click.Y <= 394) {
                // A second Shift click just keeps the flag set; Shift is not a toggle.
                if (!nextKeyShifted) {
                    nextKeyShifted = true;
                }
                lblStatus.Text = clickMsg("Shift");
                if (capsLockOn) {
                    // Shift turns caps lock off but leaves nextKeyShifted set, so with caps on,
                    // clicking Shift then "a" gives "A", and a further "a" gives "a".
                    capsLockOn = false;
                }
            }

            // right Shift > 846-919, 368-391

            if (click.X >= 846 && click.X <= 919 &&
                click.Y >= 368 && click.Y <= 391) {
                // Same behaviour as the left Shift key.
                if (!nextKeyShifted) {
                    nextKeyShifted = true;
                }
                lblStatus.Text = clickMsg("Shift");
                if (capsLockOn) {
                    capsLockOn = false;
                }
            }

            // Caps Lock > 437-498, 334-362

            if (click.X >= 437 && click.X <= 498 &&
                click.Y >= 334 && click.Y <= 362) {
                // Toggles only capsLockOn; a pending one-shot shift stays pending.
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

            if (click.X >= 862 && click.X <= 919 &&
                click.Y >= 270 && click.Y <= 293) {
                // Backspace is the only key still active at 12 characters; it drops the last
                // character, does nothing on empty text and cancels a pending shift.
                lblStatus.Text = clickMsg("Backspace");
                if (txtVirtualKB.Text.Length > 0) {
                    txtVirtualKB.Text = txtVirtualKB.Text.
                        Substring(0, txtVirtualKB.Text.Length - 1);
                }
                nextKeyShifted = false;

            }

            #endregion

            // Appended after whatever status the matching branch set, e.g. "You clicked 'k' [
            // password textbox contents are length = 3 ]".
            lblStatus.Text += " [ password textbox contents are length = " +
                txtVirtualKB.Text.Length.ToString() + " ]";
        }
        #endregion

        // UNMASK PASSWORD CHARACTERS CHECKED_CHANGED

        #region UNMASK PASSWORD CHARACTERS CHECKED_CHANGED

        private void chkUnmask_CheckedChanged(object sender, EventArgs e) {
            if (chkUnmask.Checked) {
                // A PasswordChar of '\0' makes the TextBox show the real characters; '*' masks
                // them again.
                txtVirtualKB.PasswordChar = '\0';
            } else {
                txtVirtualKB.PasswordChar = '*';
            }
        }

        #endregion

        #region CLEAR BUTTON CLICK EVENT

        private void btnClearPw_Click(object sender, EventArgs e) {
            // With an empty box there is no prompt and nothing changes.
            if (txtVirtualKB.Text.Length > 0) {
                string message = "This will clear the password textbox of ";
                message += "characters.  Proceed?";
                TopMost = false; // else, diag is hidden behind this scrn
                // Only Yes clears the box; after No the text and status stay as they were, and
                // TopMost is restored in both cases.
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
            // The box is read-only and out of the tab order, so its text changes only through key
            // clicks; a click on it moves focus to the checkbox.
            chkUnmask.Focus();
        }

        #endregion

        #region CANCEL BUTTON CLICK EVENT

        private void btnVkCancel_Click(object sender, EventArgs e) {
            // Must be set before Close, because Close raises FormClosing, which reads this flag to
            // skip its checks.
            canceledByUser = true; // user made decision to cancel this operation
            Close();
        }

        #endregion


    } // frmVirtualKB

} // ZenvaLia
