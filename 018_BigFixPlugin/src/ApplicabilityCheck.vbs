' Uploaded with every non-VPM package; the fixlet prefetches it into __Download beside the package
' program. The fixlet's relevance already decides where the package applies, so it reports applicable.
WScript.Quit 0
