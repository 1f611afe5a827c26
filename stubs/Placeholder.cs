// Stand-in root: the stand-in folders of stubs/ are listed in README.md.
