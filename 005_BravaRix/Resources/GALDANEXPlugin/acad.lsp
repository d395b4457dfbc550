;; acad.lsp that the GALDANEX launcher writes into <AutoCAD>\Support before it starts AutoCAD:
;; at start-up it loads the plug-in that the launcher copied into <AutoCAD>\Plugins\GALDANEX
;; (its libraries load from the same folder). The launcher removes that folder when AutoCAD closes.
(defun-q galdanex-startup ()
  (if (findfile (strcat (vl-filename-directory (findfile "acad.exe")) "\\Plugins\\GALDANEX\\ZenviTo.dll"))
    (command "_.NETLOAD" (strcat (vl-filename-directory (findfile "acad.exe")) "\\Plugins\\GALDANEX\\ZenviTo.dll"))
  )
  (princ)
)
(setq S::STARTUP (append S::STARTUP galdanex-startup))
(princ)
